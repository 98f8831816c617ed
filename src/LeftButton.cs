/*
 * Left-move control: a pointer press or the A key starts left movement and marks the button held,
 * and release stops it. It also listens to the sibling RightBtn's events to swap its sprite while
 * that button is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 左键对象
/// </summary>
public class LeftButton : OperaButtonBase
{
    public Sprite common;
    public Sprite lookother;

    Image image;

    protected override void Awake()
    {
        base.Awake();
        image = GetComponent<Image>();
        AddOnPressListener("RightBtn", OtherDown);
        AddOnReleaseListener("RightBtn", OtherUp);
        // When RightBtn is released while this button is still held, left movement is started
        // again.
        AddOnReleaseListener("RightBtn", () =>
        {
            if (isDown)
                OnPress();
        });
    }

    public void OtherDown()
    {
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
        player.OnStartLeftMove();
        isDown = true;
    }

    public override void OnRelease()
    {
        player.OnStopLeftMove();
        isDown = false;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
            OnPress();
        else if (Input.GetKeyUp(KeyCode.A))
            OnRelease();
    }

}
