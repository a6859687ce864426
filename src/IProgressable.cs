/// <summary>
/// Contract for objects that take a single float progress value.
/// </summary>
public interface IProgressable
{
    void SetProgress(float progress);
}
