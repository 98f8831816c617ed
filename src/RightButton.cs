/*
 * Right-move control that mirrors LeftButton: a pointer press or the D key starts right movement,
 * release stops it, and the sprite swaps on LeftBtn events.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 右键对象
/// </summary>
public class RightButton : OperaButtonBase
{
    public Sprite common;
    public Sprite lookother;

    Image image;

    protected override void Awake()
    {
        base.Awake();
        image = GetComponent<Image>();
        AddOnPressListener("LeftBtn", OtherDown);
        AddOnReleaseListener("LeftBtn", OtherUp);
        // Resumes right movement when LeftBtn is released; isDown here changes only through the
        // base pointer handlers.
        AddOnReleaseListener("LeftBtn", () =>
        {
            if (isDown)
                OnPress();
        });
    }

    public void OtherDown()
    {
        // Keeps the normal sprite while this button itself is held.
        if (isDown)
            return;
        image.sprite = lookother;
    }

    public void OtherUp()
    {
        image.sprite = common;
    }

    public override void OnPress()
    {
        player.OnStartRightMove();
    }

    public override void OnRelease()
    {
        player.OnStopRightMove();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.D))
            OnPress();
        else if (Input.GetKeyUp(KeyCode.D))
            OnRelease();
    }
}
