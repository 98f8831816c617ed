using UnityEngine;
using UnityEngine.UI;

public class MaskCC : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Deactivating the object also stops its Update.
    /// </summary>
    void mask()
    {
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
      
    }
}
