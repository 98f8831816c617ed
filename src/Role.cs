/*
 * Base class for characters that records a RoleType. Subclasses pass their type to the protected
 * constructor, such as the player as Tear and the spider as Monster.
 */
using UnityEngine;

public class Role : MonoBehaviour
{
    public enum RoleType
    {
        /// <summary>
        /// 眼泪角色
        /// </summary>
        Tear, 
        
        /// <summary>
        /// 怪物
        /// </summary>
        Monster, 
        
        /// <summary>
        /// NPC
        /// </summary>
        Civilian
    }

    [SerializeField]
    protected RoleType type;
    protected Role(RoleType type)
    {
        this.type = type;
    }

    public RoleType Type { get => type; private set => type = value; }
}
