/*
 * Lays out a grid of cells inside the area between leftLimit and rightLimit, fills cells with
 * copies of given objects and resizes those copies to fit. Start must run before GenerateTile,
 * since it measures the area and creates the grid list. GenerateTile clears old children, builds
 * one background tile per cell and centres the container. Callers then pick cells with
 * GetRandomEmptyTile or GetEmptyTile, fill them through FillTile, which tracks the widest copy,
 * and finish with RescaleProportion, which sizes every TileButton child against that copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynamicButtonTiles : MonoBehaviour
{

    public Transform leftLimit;
    public Transform rightLimit;

    public int maxGridWidth = 5;
    public int maxGridHeight = 3;

    /// <summary>
    /// Area size in world units; both values are positive only when rightLimit lies above and to
    /// the right of leftLimit.
    /// </summary>
    float maxWidth, maxHeight;

    float tileWidth,tileHeight;
    int columnCount, rowCount;

    public GameObject referenceTile;
    /// <summary>
    /// The widest filled copy since the last GenerateTile, by SpriteRenderer width, and the cell it
    /// occupies; RescaleProportion scales against these.
    /// </summary>
    DynamicTile biggestObjectTile;
    GameObject biggestObject;

    /// <summary>
    /// Indexed [row][column]; row 0 sits lowest, because y grows with the row index.
    /// </summary>
    List<List<DynamicTile>> tileGrid;
    // Use this for initialization
    void Start()
    {
        maxWidth = rightLimit.position.x - leftLimit.position.x;
        maxHeight = rightLimit.position.y - leftLimit.position.y;

        tileGrid = new List<List<DynamicTile>>();
    }

    public void GenerateTile(int totalTile)
    {

        // Aims for a square grid: 7 tiles give col = ceil(2.65) = 3 and row = ceil(7 / 3) = 3,
        // while 20 tiles give col 5, row 4, capped to 3, then col = ceil(20 / 3) = 7, so the width
        // cap can be exceeded.
        int col = Mathf.CeilToInt(Mathf.Sqrt(totalTile));
        if (col > maxGridWidth) col = maxGridWidth;
        int row = Mathf.CeilToInt((float)totalTile / col);
        // Past the height cap, col becomes totalTile / row, rounded up so every tile has a cell.
        if (row > maxGridHeight)
        {
            row = maxGridHeight;
            col = Mathf.CeilToInt((float)totalTile / row);
        }

        columnCount = col;
        rowCount = row;

        // The cell size multiplies in the container's own scale.
        tileWidth = maxWidth / col * transform.localScale.x;
        tileHeight = maxHeight / row * transform.localScale.y;

        foreach (Transform child in transform)
        {
            // Removes background tiles and filled copies alike; Unity carries out Destroy at the
            // end of the frame.
            Destroy(child.gameObject);
        }
        biggestObject = null;
        biggestObjectTile = null;
        tileGrid.Clear();
        Vector3 startPos = transform.position;
        for (int y = 0; y < row; y++)
        {
            tileGrid.Add(new List<DynamicTile>());
            for (int x = 0; x < col; x++)
            {
                DynamicTile newTile = new DynamicTile(x, y);
                Vector3 centerPos = new Vector3();
                // Cell centre is the start plus half a cell plus whole cells: with tileWidth 2, x
                // = 1 lands 3 units right of startPos.
                centerPos.x = startPos.x + tileWidth / 2f + (tileWidth * x);
                centerPos.y = startPos.y + tileHeight / 2f + (tileHeight * y);
                centerPos.z = startPos.z;
                newTile.centerPos = centerPos;
                // FillRefTile reads tileWidth and tileHeight, so they must be set before this
                // loop.
                newTile.tileReference = FillRefTile(newTile.centerPos);
                tileGrid[y].Add(newTile);
            }
        }
        RepositionButtons();

    }

    public GameObject FillTile(DynamicTile tile, GameObject referenceObject)
    {
        GameObject newObject = Instantiate(referenceObject, tile.centerPos, referenceObject.transform.rotation) as GameObject ;
        tile.tileStatus = 1;
        // The first fill always becomes the widest; later ones replace it only when strictly
        // wider, so ties keep the earlier one.
        if (biggestObject == null)
        {
            biggestObject = newObject;
            biggestObjectTile = tile;
        }
        else
        {
            if (newObject.GetComponent<SpriteRenderer>().bounds.size.x > biggestObject.GetComponent<SpriteRenderer>().bounds.size.x)
            {
                biggestObject = newObject;
                biggestObjectTile = tile;
            }
        }
        newObject.transform.parent = transform;
        // Gives the copy a collider; RescaleProportion later resizes it and expects it to be
        // there.
        newObject.AddComponent<BoxCollider2D>();
        return newObject;
    }

    GameObject FillRefTile(Vector3 position)
    {
        GameObject newObject = Instantiate(referenceTile, position, referenceTile.transform.rotation) as GameObject;
        newObject.transform.parent = transform;
        newObject.transform.localScale = Vector3.one;

        Vector3 scale = Vector3.one;
        SpriteRenderer otherSprite = referenceTile.GetComponent<SpriteRenderer>();
        // Stretches the background tile to exactly one cell: a cell 2 wide and a sprite 0.5 wide
        // give scale.x = 4.
        scale.x = tileWidth / otherSprite.bounds.size.x;
        scale.y = tileHeight / otherSprite.bounds.size.y;
        newObject.transform.localScale = scale;
        return newObject;
    }

    /// <summary>
    /// Shifts the container left by half the grid width. With tile width 2, 4 columns give x = -4
    /// and 3 columns give -2 - 1 = -3.
    /// </summary>
    public void RepositionButtons()
    {
        Vector3 newPos = transform.position;
        if (columnCount % 2 == 0)
        {
            // Sets x outright rather than offsetting it, so any earlier x is dropped; y and z
            // stay.
            newPos.x = -(tileWidth) * (columnCount / 2);
        }
        else
        {
            newPos.x = -(tileWidth) * (columnCount / 2) - tileWidth / 2;
        }
        transform.position = newPos;
    }

    public void RescaleProportion()
    {
        Vector3 scale = Vector3.one;
        SpriteRenderer refSprite = biggestObjectTile.tileReference.GetComponent<SpriteRenderer>();
        SpriteRenderer bigSprite = biggestObject.GetComponent<SpriteRenderer>();
        // One uniform factor makes the widest copy match the background tile along the cell's
        // shorter side.
        if (tileWidth <= tileHeight)
        {
            scale.x = refSprite.bounds.size.x / bigSprite.bounds.size.x;
            scale.y = scale.x;
        }
        else
        {
            scale.y = refSprite.bounds.size.y / bigSprite.bounds.size.y;
            scale.x = scale.y;
        }

        foreach (Transform child in transform)
        {
            if (child.GetComponent<TileButton>() != null)
            {
                Vector3 newScale = child.localScale;
                newScale.Scale(scale);
                // Applied before measuring so that bounds reflect the new scale.
                child.localScale = newScale;

                float spritePercentage = 0f;
                if (tileWidth <= tileHeight)
                {
                    spritePercentage = (child.GetComponent<SpriteRenderer>().bounds.size.x) / tileWidth;
                }
                else
                {
                    spritePercentage = (child.GetComponent<SpriteRenderer>().bounds.size.y) / tileHeight;
                }
                if (spritePercentage < 0.6f)
                {
                    // Copies under 60% of the cell side are enlarged to about 70%: at 0.5, the
                    // factor 1.4 gives 0.7.
                    float additionalPercentage = 0.7f / spritePercentage;
                    newScale.Scale(new Vector3(additionalPercentage, additionalPercentage));
                }
                child.localScale = newScale;
                // Dividing by the child's scale makes the collider cover the whole cell in world
                // units.
                Vector2 newSize = new Vector2(tileWidth / child.localScale.x,
                    tileHeight / child.localScale.y);
                child.GetComponent<BoxCollider2D>().size = newSize;
            }
        }
    }

    public DynamicTile GetRandomEmptyTile()
    {
        DynamicTile result;
        // Keeps drawing random cells until one is not filled, so at least one empty cell must
        // exist.
        do
        {
            int i = Random.Range(0, rowCount);
            int j = Random.Range(0, columnCount);
            result = tileGrid[i][j];
        } while (result.tileStatus == 1);
        return result;
    }

    public DynamicTile GetEmptyTile()
    {
        // Scans row by row from the bottom row; null once every cell is filled.
        foreach (var row in tileGrid)
        {
            foreach (var item in row)
            {
                if (item.tileStatus == 0)
                {
                    return item;
                }
            }
        }
        return null;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
