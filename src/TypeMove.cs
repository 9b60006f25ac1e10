/// <summary>
/// Movement modes: free, or following a target.
/// </summary>
public enum TypeMove
{
    Free,
    FollowTarget,
}
