/// <summary>
/// Kinds of property: three skills, the attack cool-down and health.
/// </summary>
public enum TypeProperties
{
    Skill1,
    Skill2,
    Skill3,
    CoolDownAttack,
    Healthy,
}
