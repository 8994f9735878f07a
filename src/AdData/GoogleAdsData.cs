using UnityEngine;
using System.Collections.Generic;
using System;
using GoogleMobileAds.Api;
using Malee;
using AdExtension;
using AdDataExtension;

namespace AdData
{
    [CreateAssetMenuAttribute(menuName = "ScriptableObject/AssetCreate/GoogleAdsData", fileName = "GoogleAdsDataTable", order = 110)]
    public class GoogleAdsData : ScriptableObject, IAdData
    {
        #region -------------AdDataStaticVariable-------------
        /// <summary>
        /// Accepted unit ID formats. An ID is kept if any one of these patterns matches it.
        /// </summary>
        [NonSerialized]
        public static List<string> asprules = new List<string>
        {
            "ca-app-pub-\\d+/\\d+",
            @"/\d+/[a-z]_[a-z]+.[a-z]+_\d+x\d+_[a-zA-Z0-9]+_\d+", 
            @"/\d+/\d+" 
        };
        #endregion

        #region --------------AdDataClass-----------------
        [Serializable]
        public class IDData
        {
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
                    bool isAvailability = false;
                    for(int i = 0; i < asprules.Count; i++)
                    {
                        isAvailability = buff.IsMatch(asprules[i]);
                        if (isAvailability) break;
                    }
                    // An ID that matches no pattern becomes empty, and IsAvailability then reads
                    // it as unavailable.
                    if(!isAvailability) buff = string.Empty;

                    // Spaces, tabs and newlines are removed only after the pattern check.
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
            IDData unitid;

            [SerializeField]
            BannerPoint point;

            [SerializeField]
            BannerSize size;

            public string CallTag
            {
                get
                {
                    return calltag;
                }
            }

            public string UnitID
            {
                get
                {
                    return unitid.ID;
                }
            }

            public AdPosition Point
            {
                get
                {
                    // Only bottom-centre and middle-centre change the position. Every other value,
                    // including BOTTOM_CENTER_HALF, gives Top.
                    AdPosition pos = AdPosition.Top;
                    if (point == BannerPoint.BOTTOM_CENTER) pos = AdPosition.Bottom;
                    else if (point == BannerPoint.MIDDLE_CENTER) pos = AdPosition.Center;

                    return pos;
                }
            }

            public AdSize Size
            {
                get
                {
                    // Only 300x250 gives MediumRectangle. Every other size gives the standard
                    // banner.
                    AdSize size = AdSize.Banner;
                    if (this.size == BannerSize.SIZE_300x250) size = AdSize.MediumRectangle;
                    return size;
                }
            }

            public bool IsAvailability
            {
                get
                {
                    return unitid.IsAvailability;
                }
            }
        }

        /// <summary>
        /// This is a concrete subclass because Unity does not serialize a generic list type
        /// directly.
        /// </summary>
        [Serializable]
        public class BannerList : ReorderableArray<BannerData>{}



        [Serializable]
        public class InsteData
        {
            [SerializeField, HideInInspector]
            bool isfoldout;

            [SerializeField]
            IDData unitid;
            public string UnitID
            {
                get
                {
                    return unitid.ID;
                }
            }
            public bool IsAvailability
            {
                get
                {
                    return unitid.IsAvailability;
                }
            }
        }

        #endregion

        #region -----------------AdDataField-----------------

        [SerializeField, Reorderable()]
        protected BannerList topbanners;

        [SerializeField, Reorderable()]
        protected BannerList bottombanners;

        [SerializeField, Reorderable()]
        protected BannerList up_bottombanners;

        [SerializeField, Reorderable()]
        protected BannerList rectangles;

        /// <summary>
        /// One interstitial slot, so this network holds a single full-screen unit ID.
        /// </summary>
        [SerializeField]
        protected InsteData inste;
        #endregion

        #region -----------------AdDataProperty-----------------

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
        #endregion

        #region -------------AdDataMethod------------------
        public void Editor_AdCodeAllDelete()
        {
        }
        #endregion
    }
}
