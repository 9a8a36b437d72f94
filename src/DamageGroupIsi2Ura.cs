using UnityEngine;

// いしあたま島裏面の当たり判定のグルーピング
public enum DamageGroupIsi2Ura
{
    TohuHead,           // 豆腐の生首ちゃん
    IsiStone,           // 石化ガス弾

}
