// Stand-in for NGUI, a UI plugin that no registry serves: the two widgets the scripts set.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public float fillAmount = 1f;
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}
