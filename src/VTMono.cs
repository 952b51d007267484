/*
 * Empty singleton MonoBehaviour that Dispatcher uses as its default coroutine host.
 */
using UnityEngine;
public class VTMono : VT_Singleton<VTMono>
{

}
