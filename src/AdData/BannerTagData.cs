/*
 * Holds four editable lists of banner tags, one each for top, bottom, up-bottom and rectangle
 * placements. Each list is serialized for the Inspector and is reached from code only through a
 * getter with no setter.
 */
using UnityEngine;
using Malee;
using AdData;

namespace AdData
{
    [CreateAssetMenuAttribute(menuName = "ScriptableObject/AssetCreate/BannerTagData", fileName = "BannerTagDataTable", order = 110)]
    public class BannerTagData : ScriptableObject
    {
        [SerializeField, Reorderable()]
        StringList tops;

        [SerializeField, Reorderable()]
        StringList bottoms;

        [SerializeField, Reorderable()]
        StringList upbottoms;

        [SerializeField, Reorderable()]
        StringList rectans;


        public StringList Tops
        {
            get
            {
                return tops;
            }
        }

        public StringList Bottoms
        {
            get
            {
                return bottoms;
            }
        }

        public StringList UpBottoms
        {
            get
            {
                return upbottoms;
            }
        }

        public StringList Rectans
        {
            get
            {
                return rectans;
            }
        }
    }
}
