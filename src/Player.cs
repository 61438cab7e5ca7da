/*
 * Holds the hero's health and mirrors it into a UI slider. Level above 3 raises the starting
 * health to 700. Scenes whose name ends in "y" also regenerate health. The liveness flag and
 * damage checks come from Hero_Network in scenes ending "r)" and from HeroCtrl otherwise. Each
 * accepted hit flashes a blood overlay for half a second and plays a sound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : MonoBehaviour {

    public Slider sliderHealth;
    public float health = 100;
    public bool IsAlive = true;

    public GameObject bloodSprite;
    bool deathOnce;

    public AudioClip clipGetHit;
    public AudioSource srcGetHit;
    AudioSource srcAttack;
    public bool inAir;

    void Start() {

        if(Preferences.Instance.Level > 3){
            health = 700;
        }

        if (sliderHealth != null)
        {
            // Runs after the level check so the slider's maximum matches the raised health.
            sliderHealth.maxValue = health;
            sliderHealth.value = health;
        }
        if (Application.loadedLevelName.EndsWith("y"))
        {
            // Adds 0.09 every 0.1 s, about 0.9 health per second.
            InvokeRepeating("energyRefill", 0.1f, 0.1f);
        }
    }

    void energyRefill()
    {
        // Compares the slider, which Update copies from health, so refill stops once the slider
        // reaches its maximum.
        if (sliderHealth.value < sliderHealth.maxValue)
        {
            health += 0.09f;
        }
    }

    void Update()
    {
        if (bloodSprite == null)
            bloodSprite = GameObject.Find("bloodSprite");

        if (Application.loadedLevelName.EndsWith("r)"))
        {
            IsAlive = GetComponent<Hero_Network>().isAlive;
        }
        else
        {
            if (sliderHealth == null)
                sliderHealth = GameObject.Find("SliderHealth").GetComponent<Slider>();
            IsAlive = GetComponent<HeroCtrl>().isAlive;
            // The slider is refreshed from health every frame; damage only changes the field.
            sliderHealth.value = health;
        }
    }

    void ApplyDamage(float val)
    {
        if (Application.loadedLevelName.EndsWith("r)"))
        {
            if (GetComponent<Hero_Network>().isAlive)
            {
                health -= val;
                StartCoroutine(showBlood());
                srcGetHit.clip = clipGetHit;
                srcGetHit.Play();
            }
        }
        else
        {
            if (GetComponent<HeroCtrl>().isAlive)
            {
                health -= val;
                StartCoroutine(showBlood());
                srcGetHit.clip = clipGetHit;
                srcGetHit.Play();
            }
        }
    }

    IEnumerator showBlood()
    {
        bloodSprite.GetComponent<Image>().enabled = true;
        yield return new WaitForSeconds(0.5f);
        bloodSprite.GetComponent<Image>().enabled = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "GameOver")
        {
            // Forces health below zero when touching a GameOver trigger.
            health = -1f;
        }
    }
}
