using UnityEngine;
using Malee;
using System;
using AdExtension;
using AdDataExtension;

namespace AdData
{
    [CreateAssetMenuAttribute(menuName = "ScriptableObject/AssetCreate/ImobileData", fileName = "ImobileDataTable", order = 110)]

    public class ImobileData : ScriptableObject, IAdData {

        #region --------------AdDataClass-----------------
        [Serializable]
        public class IDData
        {
            [SerializeField,HideInInspector]
            bool isfoldout;

            [SerializeField]
            string and;

            [SerializeField]
            string ios;
            public string ID
            {
                get
                {
                    // The iOS build reads the ios value, every other build the Android one.
#if UNITY_IOS
                    string buff = ios;
#else
                    string buff = and;
#endif

                    // Anchored pattern: the whole ID must be digits, so a value with spaces or
                    // letters gives an empty ID and the spot is treated as unavailable.
                    if (!buff.IsMatch(@"^\d+$")) return string.Empty;

                    return buff.Replace(" ", string.Empty).Replace("\t", string.Empty).Replace("\n", string.Empty);
                }
            }
            public bool IsAvailability
            {
                get
                {
                    return !string.IsNullOrEmpty(ID);
                }
            }
        }
        [Serializable]
        public class BannerData
        {
            [SerializeField]
            string calltag;

            [SerializeField]
            IDData spot;

            [SerializeField]
            BannerPoint point;

            [SerializeField]
            BannerSize size;

            [SerializeField]
            SwitchType testmode;

            public string CallTag
            {
                get
                {
                    return calltag;
                }
            }

            public string SpotID
            {
                get
                {
                    return spot.ID;
                }
            }

            public IMobileSdkAdsUnityPlugin.AdValignPosition Point
            {
                get
                {
                    // Defaults to TOP. BOTTOM_CENTER_HALF is placed at BOTTOM here as well as
                    // BOTTOM_CENTER.
                    IMobileSdkAdsUnityPlugin.AdValignPosition pos = IMobileSdkAdsUnityPlugin.AdValignPosition.TOP;
                    if (point == BannerPoint.MIDDLE_CENTER) pos = IMobileSdkAdsUnityPlugin.AdValignPosition.MIDDLE;
                    else if (point == BannerPoint.BOTTOM_CENTER || point == BannerPoint.BOTTOM_CENTER_HALF) pos = IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM;

                    return pos;
                }
            }

            public IMobileSdkAdsUnityPlugin.AdType AdType
            {
                get
                {
                    IMobileSdkAdsUnityPlugin.AdType size = IMobileSdkAdsUnityPlugin.AdType.BANNER;
                    // Only 300x250 gives MEDIUM_RECTANGLE. Every other size is sent as a standard
                    // banner.
                    if (this.size == BannerSize.SIZE_300x250) size = IMobileSdkAdsUnityPlugin.AdType.MEDIUM_RECTANGLE;
                    return size;
                }
            }

            /// <summary>
            /// Test mode is set per banner entry, not once for the whole network.
            /// </summary>
            public bool IsTestMode
            {
                get
                {
                    return testmode == SwitchType.ON;
                }
            }

            /// <summary>
            /// True only when the spot ID passes the digits-only check.
            /// </summary>
            public bool IsAvailability
            {
                get
                {
                    return spot.IsAvailability;
                }
            }
        }

        [Serializable]
        public class InsteData
        {
            [SerializeField, HideInInspector]
            bool isfoldout;

            /// <summary>
            /// Each full-screen slot has its own spot ID and its own test switch.
            /// </summary>
            [SerializeField]
            IDData spot;

            [SerializeField]
            SwitchType testmode;

            public string SpotID
            {
                get
                {
                    return spot.ID;
                }
            }
            public bool IsTestMode
            {
                get
                {
                    return testmode == SwitchType.ON;
                }
            }
            public bool IsAvailability
            {
                get
                {
                    return spot.IsAvailability;
                }
            }
        }

        /// <summary>
        /// This is a concrete subclass because Unity does not serialize a generic list type
        /// directly.
        /// </summary>
        [Serializable]
        public class BannerList : ReorderableArray<BannerData> { }
        #endregion

        #region ---------------AdDataField---------------
        [SerializeField]
        private string publisherid;
        /// <summary>
        /// The media ID goes through the same digits-only check as the spot IDs.
        /// </summary>
        [SerializeField]
        private IDData media;
        [SerializeField, Reorderable()]
        private BannerList topbanners;
        [SerializeField, Reorderable()]
        private BannerList bottombanners;
        [SerializeField, Reorderable()]
        private BannerList up_bottombanners;
        [SerializeField, Reorderable()]
        private BannerList rectangles;
        /// <summary>
        /// There are three separate full-screen slots: interstitial, text popup and full screen.
        /// Each one is checked on its own.
        /// </summary>
        [SerializeField]
        private InsteData inste;
        [SerializeField]
        private InsteData textpopup;
        [SerializeField]
        private InsteData fullscreen;
        #endregion
        #region -----------------AdDataProperty---------------
        public string PublisherID
        {
            get
            {
                // The publisher ID must be all digits, or an empty string is returned.
                if (!publisherid.IsMatch(@"^\d+$")) return string.Empty;
                return publisherid.Replace(" ", string.Empty).Replace("\t", string.Empty).Replace("\n", string.Empty);
            }
        }

        public string MediaID
        {
            get
            {
                return media.ID;
            }
        }

        /// <summary>
        /// The network counts as usable only when both the publisher ID and the media ID are valid.
        /// Banner and full-screen spots are checked separately through their own IsAvailability.
        /// </summary>
        public bool IsAvailability
        {
            get
            {
                return !string.IsNullOrEmpty(PublisherID) && media.IsAvailability;
            }
        }

        public BannerList TopBanners
        {
            get
            {
                return topbanners;
            }
        }

        public BannerList BottomBanners
        {
            get
            {
                return bottombanners;
            }
        }

        public BannerList UpBottomBanners
        {
            get
            {
                return up_bottombanners;
            }
        }

        public BannerList Rectangles
        {
            get
            {
                return rectangles;
            }
        }

        public InsteData Inste
        {
            get
            {
                return inste;
            }
        }

        public InsteData Text
        {
            get
            {
                return textpopup;
            }
        }

        public InsteData FullScreen
        {
            get
            {
                return fullscreen;
            }
        }
        #endregion
        #region --------------------AdDataAction------------
        public void Editor_AdCodeAllDelete()
        {
        }
        #endregion
    }
}
