/*
 * Lazily builds a lookup from GuideType to GuideRow on the first call to Get.
 */
using System;
using System.Collections.Generic;


public static class GuideConfig
{
    private static Dictionary<GuideType, GuideRow> data;

    private static void InitData()
    {
        Dictionary<GuideType, GuideRow> dic = new Dictionary<GuideType, GuideRow>();
        dic.Add(GuideType.休书一封, new GuideRow() { Index=1, GuidePoints=null, GuideMaskType=(int)MaskType.Empty });
        data = dic;
    }

    public static GuideRow Get(GuideType type)
    {
        if (data == null)
        {
            InitData();
        }

        // Throws KeyNotFoundException for any type other than the single one added.
        return data[type];
    }
}
