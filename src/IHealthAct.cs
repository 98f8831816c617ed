/// <summary>
/// 角色实现这个接口 实现其中方法 当你被打的时候且死亡的时候
/// </summary>
public interface IHealthAct
{
    /// <summary>
    /// Called when hit and on death.
    /// </summary>
    void OnBeAttack();
    void Die();
}
