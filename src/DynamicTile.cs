/*
 * Holds one grid cell's indices, centre, background tile and fill status, where 1 marks a filled
 * cell.
 */
using UnityEngine;

public class DynamicTile
{
    public int tileX, tileY;
    public GameObject tileReference;
    public Vector3 centerPos;
    public int tileStatus;
    public DynamicTile(int x = 0, int y = 0)
    {
        tileX = x;
        tileY = y;
    }
}
