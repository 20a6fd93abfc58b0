/*
 * Keeps one persistent camera that TurnOn and TurnOff enable and disable. Any second copy is
 * destroyed, and the surviving instance starts with its camera on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class FilmGrainBgVideo : Singleton<FilmGrainBgVideo>
{
	[SerializeField] private Camera _camera;

	void Awake()
	{
		if (FilmGrainBgVideo.instance != null && FilmGrainBgVideo.instance != this)
		{
			Destroy(gameObject);
		}
		else
		{
			FilmGrainBgVideo.instance = this;
			DontDestroyOnLoad(gameObject);
			TurnOn();
		}
	}

	public void TurnOn()
    {
		_camera.enabled = true;
	}

	public void TurnOff()
    {
		_camera.enabled = false;
    }
}
