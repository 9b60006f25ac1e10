/// <summary>
/// Anything that can take a hit, given the amount it loses.
/// </summary>
public interface Charactor
{
    void Hit(float loss);
}
