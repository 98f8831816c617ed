/*
 * Jump control: the Space key or a pointer press calls the player's OnJump once per press, and
 * release does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Button = UnityEngine.UI.Button;

/// <summary>
/// 跳跃按钮的代码
/// </summary>
public class JumpButton : OperaButtonBase
{
    /// <summary>
    /// 按下这个按钮 控制player进行一个跳跃行为
    /// </summary>
    public override void OnPress()
    {
        player.OnJump();
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
            OnPress();
    }

    public override void OnRelease()
    {
    }
}
