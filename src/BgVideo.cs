using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Empty behaviour with no fields or logic of its own.
/// </summary>
public class BgVideo : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
