/*
 * Keeps a UI panel's open state in its Animator's "IsOpen" bool, so menus open and close by
 * animation; Awake caches the Animator and stretches the panel to its anchors.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public bool IsOpen
    {
        get
        {
            return _animator.GetBool("IsOpen");
        }

        set
        {
            _animator.SetBool("IsOpen", value);
        }
    }

    private Animator _animator;

    public void Awake()
    {
        _animator = GetComponent<Animator>();

        var rectTransform = GetComponent<RectTransform>();
        // Zero offsets on both corners make the panel fill its anchor area exactly.
        rectTransform.offsetMax = rectTransform.offsetMin = new Vector2(0, 0);
    }

    public void ResetObject()
    {
        this.gameObject.SetActive(false);
    }

    public void DisableObject(string gameObjectName)
    {
        GameObject gameObject = GameObject.Find(gameObjectName);
        if (gameObject != null)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
