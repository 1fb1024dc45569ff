/// <summary>
/// Setup contract exposing a single Init call with no arguments or result.
/// </summary>
public interface IScreenManagerInit
{
    void Init();
}
