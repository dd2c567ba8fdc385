/// <summary>
/// Lists four button states: normal, hover, armed and disabled.
/// </summary>
public enum ButtonState {normal,hover,armed,disabled};
