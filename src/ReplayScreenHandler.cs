/*
 * Keeps one scene-wide instance that shows and hides a slow darkener overlay. RIPDStatus reads the
 * overlay's own active flag, so it always agrees with the last RIPDOn or RIPDOff call without
 * keeping a separate field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayScreenHandler : MonoBehaviour
{
    static ReplayScreenHandler instance = null;
    public static ReplayScreenHandler Instance
    {
        get { return instance; }
    }
    void Awake() 
    {
        if (instance != null && instance != this) 
        {
          Destroy(this.gameObject);
          return;
        } 
        else 
        {
            instance = this;
        }			
    }

    [SerializeField] private GameObject m_SlowDarkener;
    public GameObject SlowButton;

    public void RIPDOn()
    {
        m_SlowDarkener.SetActive(true);
    }

    public void RIPDOff()
    {
        m_SlowDarkener.SetActive(false);
    }

    public bool RIPDStatus ()
    {
        return m_SlowDarkener.activeSelf;
    }
}
