/*
 * Builds display text for a condition entry and handles clicks on it, switching directly on
 * ConditionType rather than using ConditionFunc's lookup tables. GetUIText covers more types than
 * ConditionFunc.GetTextMessage, adding mood, life, work, RedFace and item entries. GetOnclick acts
 * only for ClothesMoreThan.
 */
using System.Collections.Generic;
using UnityEngine;


//印象 ,文本,点击按键
public class ConditionUIText :SingletonBase<ConditionUIText> 
{



    #region 印象数值文本
    public static string GetUIText(int key, List<int> value)
    {
        // This empty string is the result for any type not listed below.
        string Text_key = "";
        switch ((ConditionType)key)
        {

            case ConditionType.MoneyMoreThan:
                Text_key = "账户金币高于" + Utils.CoinToUnitCoin(value[0]);
                break;
            case ConditionType.HappMoreThan:
                Text_key = "心情数值高于" + value[0];
                break;
            case ConditionType.LifeMoreThan:
                Text_key = "生命数值高于" + value[0];
                break;
            case ConditionType.WorkMoreThan:
                // Work entries use two items: value[0] is the work ID and value[1] is formatted by
                // Utils.MonthToYear, unlike the single packed number that ConditionFunc.MoreWork
                // checks.
                Text_key = Work.Instance[value[0]].WorkName + "*" + Utils.MonthToYear(value[1]);
                break;
            case ConditionType.FoodMoreThan:
                Text_key = Food.Instance[value[0]].FoodName;
                break;
            case ConditionType.RedFaceMoreThan:
                Text_key = RedFace.Instance[value[0]].RedFaceName;
                break;
            case ConditionType.ClothesMoreThan:
                Text_key = Clothes.Instance[value[0]].ClothesName;
                break;
            case ConditionType.HouseMoreThan:
                Text_key = House.Instance[value[0]].HouseName;
                break;
            case ConditionType.ItemMoreThan:
                Text_key = BaiBaoProp.Instance[value[0]].PropName;
                break;

        }


        return Text_key;
    }
    #endregion

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <returns></returns>
    public static void GetOnclick(int key, List<int> value)
    {

        switch ((ConditionType)key)
        {

            case ConditionType.FoodMoreThan:
                break;
            case ConditionType.ClothesMoreThan:
                SingletonBase<UIManager>.GetSingleton().OpenPanel<ClothChoosePanel>();
                // Same steps as ConditionFunc.ClothesMoreThanBTdo: the clothes ID is mapped
                // through ClothPage.CheckIDs to a position that ClothChoosePanel selects.
                int index = SingletonBase<UIManager>.GetSingleton().GetScript<ClothPage>().CheckIDs[value[0]];
                SingletonBase<UIManager>.GetSingleton().GetScript<ClothChoosePanel>().SetCurrentIndex(index);
                break;
            case ConditionType.HouseMoreThan:
                break;

        }
    }
}
