/*
 * A trigger that sends the player through a door. It looks up this door's config by parsing the
 * object's name as an integer ID and passes it to LvController when the player enters. int.Parse
 * throws in Awake on any name that is not numeric.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    [SerializeField]
    DoorConfigInfo info;

    private void Awake()
    {
        info = DoorJsonParser.GetDoorConfigInfo(int.Parse(name));  
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag.Equals("Player")){
           LvController.Instance.DoorTransfer(info);
        }
    }
}
