/*
 * Runs one coroutine per component that sends HTTP GET requests to a fixed host: a login request,
 * then five seconds later a verify request, then a refresh request every sixty seconds while
 * Driver.isRunning stays true. StartRoutine stops any running sequence before starting a new one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace FnSdkExt4399
{
    class FnSdkExt4399Helper : MonoBehaviour
    {
		const string HOST = "http://api.sdkhost.example/api/";
		Coroutine corut;

		public void StartRoutine(string user) {
			if (corut != null) {
				StopCoroutine(corut);
				corut = null;
			}
			corut = StartCoroutine (SdkRoutine(user));
		}

        WWW get(string url, params object[] args)
        {
            if (args.Length > 0)
            {
                // Formatting runs only when arguments are given, so a URL with no arguments keeps
                // any literal braces.
                url = string.Format(url, args);
            }
            return new WWW(HOST + url);
        }

        IEnumerator SdkRoutine(string user)
        {
			yield return get ("login?pid={0}&plat=qq", SdkManager.m_pid);
			yield return new WaitForSeconds(5);
			yield return get ("verify?name={0}&server={1}", user, SdkManager.m_serverId);
			while (Driver.isRunning) {
				yield return new WaitForSeconds(60);
				yield return get ("refresh?name={0}&roleid={1}&time={2}", user, SdkManager.m_uid, Time.time);
			}
        }
    }
}
