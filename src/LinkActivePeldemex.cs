/*
 * Exposes its object statically on Awake; ganharViews adds one to the saved views count.
 */
using UnityEngine;

public class LinkActivePeldemex : MonoBehaviour
{
    public static GameObject este;

    void Awake()
    {
        este = gameObject;
    }

    public void ganharViews()
    {
        PlayerPrefs.SetInt("views", PlayerPrefs.GetInt("views") + 1);
    }
}
