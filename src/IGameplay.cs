/// <summary>
/// Gameplay control contract; the pause panel fetches it to resume play on back.
/// </summary>
public interface IGameplay
{
    void Restart();
    void Pause();
    void Resume();
}
