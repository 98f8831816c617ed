/*
 * Base for on-screen control buttons. Pointer down and up set isDown, call the subclass OnPress or
 * OnRelease, then fire the onPress or onRelease UnityEvent. Awake finds the IOperateTargetRole on
 * the Player-tagged object and uses it as the command target.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public abstract class OperaButtonBase : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    internal IOperateTargetRole player;
    public UnityEvent onPress;
    public UnityEvent onRelease;

    public bool IsDown { get { return isDown; } }

    [SerializeField]
    protected bool isDown;
    protected virtual void Awake()
    {
        // The events are created here when null, so sibling buttons have an event to attach
        // listeners to.
        if (onPress == null)
            onPress = new UnityEvent();
        if (onRelease == null)
            onRelease = new UnityEvent();
        player = GameObject.FindWithTag("Player").GetComponent<IOperateTargetRole>();
    }

    /// <summary>
    /// The path is resolved under this button's parent, so it names a sibling button; listeners
    /// added here fire after that button's own OnPress.
    /// </summary>
    protected void AddOnPressListener(string path, UnityAction action)
    {
        OperaButtonBase btn = UtilityFunc.FindCompoentByPath<OperaButtonBase>(transform.parent, path);
        btn.onPress.AddListener(action);
    }

    protected void AddOnReleaseListener(string path, UnityAction action)
    {
        OperaButtonBase btn = UtilityFunc.FindCompoentByPath<OperaButtonBase>(transform.parent, path);
        btn.onRelease.AddListener(action);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        OnPress();
        onPress.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        OnRelease();
        onRelease.Invoke();
    }
    public abstract void OnPress();


    public abstract void OnRelease();


}
