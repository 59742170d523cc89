using UnityEngine;

/// <summary>
/// A screen under the Canvas.
/// </summary>
public class BaseUI : MonoBehaviour
{
    public void Close()
    {
        Destroy(gameObject);
    }
}
