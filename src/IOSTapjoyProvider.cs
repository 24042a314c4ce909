/*
 * Initialize only reparents this object under a non-null parent transform and ignores the ids.
 */
using UnityEngine;

public class IOSTapjoyProvider : MonoBehaviour
{
    public void Initialize(Transform parent, string[] ids)
    { 
        if(parent != null)
            this.transform.parent = parent;
    }

    public void Initialize(string[] ids)
    {
        Initialize(null, ids);
    }
	

}
