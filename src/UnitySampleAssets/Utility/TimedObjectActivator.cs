using System.Collections;
using UnityEngine;

namespace UnitySampleAssets.Utility
{
    /// <summary>
    /// Schedules each entry's action once, when the component wakes; nothing is rescheduled later.
    /// </summary>
    public class TimedObjectActivator : MonoBehaviour
    {
        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call
        }

        [System.Serializable]
        public class Entry
        {
            public GameObject target; // the game object to target
            public Action action; // the action that should be executed on the target
            public float delay; // the delay after which the action should be executed
        }


        [System.Serializable]
        public class Entries
        {
            public Entry[] entries; // the entries that define the actions
        }


        public Entries entries = new Entries();

        /// <summary>
        /// Every entry starts its own timer here, so each delay counts from load rather than from
        /// the previous entry. Delays of 1 and 3 fire at 1s and 3s.
        /// </summary>
        private void Awake()
        {
            // loop through the different entries provided in the entries variable
            foreach (Entry entry in entries.entries)
            {
                // call the appropriate coroutine based on the desired action for each entry
                switch (entry.action)
                {
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;

                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;

                    case Action.Destroy:
                        // Destroy takes the delay itself, so this case needs no coroutine.
                        Destroy(entry.target, entry.delay);
                        break;

                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }


        // this coroutine activates the appropriate object after the specified delay
        private IEnumerator Activate(Entry entry)
        {
            // WaitForSeconds uses scaled time, so a timeScale of 0 holds the action back.
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }


        // this coroutine deactivates the appropriate object after the specified delay
        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }


        // this coroutine reloads the level after the specified delay
        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            Application.LoadLevel(Application.loadedLevel);
        }
    }
}
