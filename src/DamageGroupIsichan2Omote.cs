using UnityEngine;

// いしあたま島表面の当たり判定のグルーピング
public enum DamageGroupIsichan2Omote
{
    Stone,          // 石化ガス
    IsiatamaHead,   // いしあたまちゃんの首
}
