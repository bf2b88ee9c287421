/*
 * Keeps one VRDeviceManager alive across scene loads and configures the VR device for Oculus with
 * the serialized render scale.
 */
using UnityEngine;
using UnityEngine.VR;

namespace VRStandardAssets.Utils
{
    public class VRDeviceManager : MonoBehaviour
    {
        private static VRDeviceManager s_Instance;

        [SerializeField]private float m_RenderScale = 1.4f;

        /// <summary>
        /// Finds the scene's instance lazily on first access and marks it to survive scene loads.
        /// </summary>
        public static VRDeviceManager Instance
        {
            get
            {
                // If the instance hasn't been fetched use FindObjectOfType<T> to find it.
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType<VRDeviceManager>();
                    // This script should persist between scenes.
                    DontDestroyOnLoad(s_Instance.gameObject);
                }

                return s_Instance;
            }
        }


        private void Awake()
        {
            // The first instance to wake becomes the singleton, and later ones destroy their game
            // object; SetupVR still runs for them in this call.
            if (s_Instance == null)
            {
                s_Instance = this;
                DontDestroyOnLoad(this);
            }
                
            else if (this != s_Instance)
            {
                Destroy(this.gameObject);
            }

            SetupVR();
        }



        private void SetupVR()
        {
            VRSettings.renderScale = m_RenderScale;
            VRSettings.loadedDevice = VRDeviceType.Oculus;
            VRSettings.enabled = true;
        }
    }
}
