using UnityEngine;
using Malee;
using GoogleMobileAds.Api;
using System;
using AdDataExtension;

namespace AdData
{
    [CreateAssetMenuAttribute(menuName = "ScriptableObject/AssetCreate/GoogleAdsTestDeviceData", fileName = "GoogleAdsTestDeviceDataTable", order = 110)]
    public class GoogleAdsTestDeviceData : ScriptableObject
    {
        [SerializeField, Reorderable()]
        private TestDeviceList and;

        [SerializeField, Reorderable()]
        private TestDeviceList ios;

        [Serializable]
        public class TestDeviceList : ReorderableArray<TestDeviceData>
        {
        }

        [Serializable]
        public class TestDeviceData
        {
            [SerializeField]
            private SwitchType testmode;

            [SerializeField]
            private string deviceid;

            [SerializeField]
            private string memo;

            public TestDeviceData(SwitchType mode, string id)
            {
                testmode = mode;
                deviceid = id;
                // Placeholder note for new entries.
                memo = "笔记" ;
            }

            /// <summary>
            /// An entry that is off and has an empty ID, so IsTestMode is false.
            /// </summary>
            public static TestDeviceData None
            {
                get
                {
                    return new TestDeviceData(SwitchType.OFF, string.Empty);
                }
            }

            public bool IsTestMode
            {
                get
                {
                    // Test mode needs both the switch on and a device ID. An empty ID disables it.
                    return testmode == SwitchType.ON && !string.IsNullOrEmpty(deviceid);
                }
            }

            public string DeviceID
            {
                get
                {
                    return deviceid;
                }
            }
        }

        /// <summary>
        /// The indexer and Count read the ios list in the iOS build, the Android list in every
        /// other. An index outside 0 to Count-1 throws.
        /// </summary>
        public TestDeviceData this[int index]
        {
            get
            {
#if UNITY_IOS
                return ios[index];
#else
                return and[index];
#endif
            }
        }

        public int Count
        {
            get
            {
#if UNITY_IOS
                return ios.Count;
#else
                return and.Count;
#endif
            }
        }
    }
}
