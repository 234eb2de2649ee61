/*
 * Bundles a debuff with its duration and an overwhelming flag, all set together by the
 * constructor.
 */
using UnityEngine;

public class AddDebuffVO
{
    public Debuff debuff;
    public bool isOverwhelming;
    public float time;

    public AddDebuffVO(Debuff debuff, bool isOverwhelming, float time)
    {
        this.debuff = debuff;
        this.isOverwhelming = isOverwhelming;
        this.time= time;
    }
}
