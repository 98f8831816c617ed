/// <summary>
/// 角色战斗时的接口，才可以拥有生命值
/// </summary>
public interface IHealth
{
    /// <summary>
    /// Health values of a fighting character.
    /// </summary>
    HealthAttribute HealthData { get; }
    void TakeAttack(float damage);
}
