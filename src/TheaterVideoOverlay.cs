/*
 * Shows and hides one serialized bars object through a singleton that Awake sets, or that is
 * otherwise found in the scene on first access.
 */
using UnityEngine;

public class TheaterVideoOverlay : MonoBehaviour
{
    // static
    private static TheaterVideoOverlay _instance;
    public static TheaterVideoOverlay Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<TheaterVideoOverlay>();
            }
            return _instance;
        }
    }
    
    // inspector
    [SerializeField] private GameObject _bars;
    
    private void Awake() {
        _instance = this;
        // The bars start hidden until Show is called.
        Hide();
    }
    
    public void Show() {
        _bars.SetActive(true);
    }
    
    public void Hide() {
        _bars.SetActive(false);
    }
}
