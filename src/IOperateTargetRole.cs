/// <summary>
/// 操作角色的方法 相当于player必须实现的方法
/// </summary>
interface IOperateTargetRole
{
    /// <summary>
    /// The move buttons call Start on press and Stop on release.
    /// </summary>
    void OnStartLeftMove();

    void OnStartRightMove();
    void OnStopLeftMove();

    void OnStopRightMove();

    void OnJump();

    void OnAttack();
}
