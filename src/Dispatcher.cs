/*
 * Runs an action once after a delay by starting a coroutine that waits, then calls it; one
 * overload hosts the coroutine on the given MonoBehaviour, the other on the shared VTMono
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Dispatcher
{
    #region MonoBehaviour
    public static void InvokeExtended( this MonoBehaviour _mono, Action _action, float delay )
	{
		_mono.StartCoroutine( InvokeCallback( _action, delay ) );
	}
	
	public static void InvokeExtended( Action _action, float delay )
	{
		VTMono.Instance.StartCoroutine( InvokeCallback( _action, delay ) );
	}
	
	static IEnumerator InvokeCallback( Action _action, float delay )
	{
		// WaitForSeconds uses scaled time, so a zero timeScale stalls the callback, and disabling
		// the host stops it.
		yield return new WaitForSeconds( delay );

        _action();
	}
    #endregion
}
