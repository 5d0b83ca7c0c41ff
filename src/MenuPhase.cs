/// <summary>
/// Menu phases; Scenes gives one to each scene's MyMenuPhase.
/// </summary>
public enum MenuPhase {title, select, game}
