/*
 * Holds shared constants: a cook enum and a layer mask that selects layer 10 only.
 */
using UnityEngine;

public class Definitions
{
    public enum Cooks
    {
        MULA,
        TEST
    }

    public static readonly LayerMask ENEMY_LAYER = 1 << 10;
}
