/// <summary>
/// Names the two states a button takes: Up and Down.
/// </summary>
public enum BtnState { Up, Down }
