using UnityEngine;

/// <summary>
/// Singleton for behaviours that take network callbacks; the front end calls no networking.
/// </summary>
public class PunCallbackSingleton<T> : Singleton<T> where T : MonoBehaviour
{
}
