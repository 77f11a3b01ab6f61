/*
 * Stores this object's Canvas in a static field during Awake and logs whether one was found.
 */
using UnityEngine;

public class CanvasReference : MonoBehaviour 
{
    public static Canvas _canvas;
    void Awake()
    {
        _canvas = gameObject.GetComponent<Canvas>();

        if(_canvas)
            Debug.Log("not null");
        else
            Debug.Log("null");
    }
}
