/// <summary>
/// Names two transition kinds: swapping sprites or tinting the color.
/// </summary>
public enum TransitionType { sprite, tintColor }
