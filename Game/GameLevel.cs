/// <summary>
/// Names five stages: loading, login, credits, title and game.
/// </summary>
public enum GameLevel{Loading,Login,Credits,Title,Game};
