/*
 * Attack control: the J key or a pointer press calls the player's OnAttack once per press, and
 * release does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Button = UnityEngine.UI.Button;

/// <summary>
/// 攻击按钮的代码
/// </summary>
public class AttackButton : OperaButtonBase
{
    /// <summary>
    /// 按下的时候 使player进行攻击
    /// </summary>
    public override void OnPress()
    {
        player.OnAttack();
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.J))
            OnPress();
    }

    public override void OnRelease()
    {
    }
}
