/*
 * Shows a splash for one second: Start initializes the Soomla store with AssetsLoad, and the
 * coroutine then loads the MainMenu scene.
 */
using System.Collections;
using Soomla.Store;
using UnityEngine;

namespace Soomla.Store.Example
{
    public class splashScreen : MonoBehaviour
    {
        void Start()
        {
            StartCoroutine(GoForward());
            SoomlaStore.Initialize(new AssetsLoad());
        }

        IEnumerator GoForward()
        {
            yield return new WaitForSeconds(1f);
            Application.LoadLevel("MainMenu");
        }

    }
}
