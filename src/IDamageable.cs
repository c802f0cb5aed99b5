/// <summary>
/// Anything that can take a hit described by a DamageInfo.
/// </summary>
public interface IDamageable
{
    void Damage(DamageInfo dmg);
}
