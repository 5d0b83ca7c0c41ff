/// <summary>
/// Two enemy firing settings: onCloseDistance and always.
/// </summary>
public enum NPCFiringType {onCloseDistance, always}
