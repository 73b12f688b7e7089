/*
 * Builds a play field from a level file of digits, spawning one Node per cell and an obstacle for
 * each positive cell, then answers game-logic queries. CreateLevelFromFile has to run first,
 * because it sets xSize, ySize, valueField and nodeField, which every other method reads. Later
 * calls check whether a figure fits anywhere, flag full rows and columns, and clear flagged chip
 * nodes through coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Field : MonoBehaviour {

    /// <summary>
    /// Defaults only; CreateLevelFromFile replaces both with the loaded level's dimensions.
    /// </summary>
    private int xSize = 10;
    private int ySize = 10;
    public GameObject nodePrefab; // node prefab
    public Transform container; // container is used for easier targeting to set parent of every spawned node
    public List<GameObject> obstaclePrefabs = new List<GameObject>();
    // field where nodes are stored, used by logic class
    private Node[,] nodeField;
    /// <summary>
    /// Raw level digits: zero is an open cell and a positive value is an obstacle's health.
    /// </summary>
    private int[,] valueField;
    public GameObject checkPrefab;
    public Transform fieldBackground;

    /// <summary>
    /// The order matters: the sizes must be set before ScaleBackground and SpawnNodes, and the
    /// nodes must exist before SpawnObstacles fills them. The method yields one frame, then calls
    /// finished(true); it never passes false.
    /// </summary>
    public IEnumerator CreateLevelFromFile(string fileIndex, System.Action<bool> finished)
    {
		valueField = Converter.LoadLevel(fileIndex);
        // xSize counts file lines (the first index) and ySize counts the characters per line, so a
        // line's digits run along y. A 3-line file of 5 digits gives xSize 3 and ySize 5.
        xSize = valueField.GetLength(0);
        // GetUpperBound(1) + 1 equals GetLength(1).
        ySize = valueField.GetUpperBound(1) + 1;
        ScaleBackground();
        SpawnNodes();
        SpawnObstacles();
        CenterNodesOnScreen();

        yield return null;
        finished(true);
    }

    /// <summary>
    /// Destroys only the node objects; nodeField keeps references to them until the next load
    /// replaces it. This throws if called before any level is loaded, since nodeField is still
    /// null.
    /// </summary>
    public void DestroyField()
    {
        foreach (Node node in nodeField)
        {
            Destroy(node.gameObject);
        }
    }

    /// <summary>
    /// Each node is placed at local (x, y) inside the container, because SetParent with false keeps
    /// the instantiated position as local. Each node is told its own grid coordinates and is stored
    /// at nodeField[x, y].
    /// </summary>
    private void SpawnNodes()
    {
        nodeField = new Node[xSize, ySize];
        // spawn map with nodes
        for (int x = 0; x < xSize; x++)
        {
            for (int y = 0; y < ySize; y++)
            {
                var nodeGO = Instantiate(nodePrefab, new Vector3(x, y, 0), this.transform.rotation);
                nodeGO.transform.SetParent(container, false);
                nodeGO.GetComponent<Node>().x = x;
                nodeGO.GetComponent<Node>().y = y;
                nodeField[x, y] = nodeGO.GetComponent<Node>();
            }
        }
    }

    /// <summary>
    /// Returns the first prefab, in list order, whose minHp..maxHp range contains health, so the
    /// earlier prefab wins when ranges overlap. If none match it falls back to the first prefab,
    /// and an empty list throws.
    /// </summary>
    private GameObject GetObstaclePrefabByHealth(int health)
    {
        foreach(GameObject obstaclePrefab in obstaclePrefabs)
        {
            var obstacle = obstaclePrefab.GetComponent<Obstacle>();
            if (health >= obstacle.minHp && health <= obstacle.maxHp)
            {
                return obstaclePrefab;
            }
        }
        return obstaclePrefabs[0];
    }

    private void SpawnObstacles()
    {
        for (int x = 0; x < xSize; x++)
        {
            for (int y = 0; y < ySize; y++)
            {
                // spawn obstacle if tile number is not null
                if (valueField[x, y] > 0)
                {
                    var obstacle = Instantiate(GetObstaclePrefabByHealth(valueField[x, y]), new Vector3(x, y, 0), this.transform.rotation);
                    // Neighbours are read from valueField, not from spawned nodes, so the sprite
                    // choice reflects the whole file whatever the spawn order.
                    obstacle.GetComponent<Obstacle>().AssignProperSprite(GetObstacleSurroundings(x, y));
                    // Takes the raw digit, even when the prefab was the fallback whose range does
                    // not contain it.
                    obstacle.GetComponent<Obstacle>().maxHealth = valueField[x, y];
                    // Higher y draws behind lower y: y = 0 gets order 11, y = 10 gets 1, and y =
                    // 12 would get -1.
                    obstacle.GetComponent<Obstacle>().obstacleSprite.sortingOrder = 11 - y;
                    nodeField[x, y].Fill(obstacle);
                }
            }
        }
    }

    /// <summary>
    /// With padding 1 and normalizedPadding 0, each axis reduces to 0.5 - size / 2. For xSize 10
    /// that is -4.5, so node centres 0..9 sit at -4.5..4.5 when the container is unscaled. z is
    /// kept.
    /// </summary>
    private void CenterNodesOnScreen()
    {
        // get current transform
        Vector3 temp = container.position;
        float padding = 1.0f;
        float normalizedPadding = 0.0f;

        // center it on x
        temp.x = normalizedPadding + padding / 2 + (padding / 2 * xSize) - xSize;
        temp.y = normalizedPadding + padding / 2 + (padding / 2 * ySize) - ySize;
        container.position = temp;
    }


    // used for game logic
    public bool CheckForSpace(Vector2[] figure)
    {
        int maxXDeviation = TopX(figure);
        int maxYDeviation = TopY(figure);

        for (int xDeviation = 0; xDeviation < xSize - maxXDeviation; xDeviation++)
        {
            for (int yDeviation = 0; yDeviation < ySize - maxYDeviation; yDeviation++)
            {
                for (int cord = 0; cord < figure.Length; cord++)
                {
                    // break abandons this offset at the first occupied node; reaching the last
                    // point without a break means the whole figure fits here.
                    if (nodeField[(int)figure[cord].x + xDeviation, (int)figure[cord].y + yDeviation].state != NodeState.empty)
                        break;
                    if (cord == figure.Length - 1)
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// For each x, flags every node of that column, obstacles included, when none is empty and at
    /// least one is not an obstacle, so a column of obstacles alone never clears. This only marks
    /// nodes; the clear coroutines act on the marks later.
    /// </summary>
    public void CheckForVerticalRows()
    {
        for (int indexX = 0; indexX < xSize; indexX++)
        {
            var isComplete = true;
            var isObstaclesOnly = true;


            for (int indexY = 0; indexY < ySize; indexY++)
            {
                if (nodeField[indexX, indexY].state == NodeState.empty)
                    isComplete = false;
                if (nodeField[indexX, indexY].state != NodeState.obstacle)
                    isObstaclesOnly = false;
            }
            if (isComplete && !isObstaclesOnly)
            {
                for (int indexY = 0; indexY < ySize; indexY++)
                {
                    nodeField[indexX, indexY].FlagToClear(0f);
                }
            }
        }
    }

    /// <summary>
    /// Same rule as CheckForVerticalRows, applied to each y line.
    /// </summary>
    public void CheckForHorizontalRows()
    {
        for (int indexY = 0; indexY < ySize; indexY++)
        {
            var isComplete = true;
            var isObstaclesOnly = true;


            for (int indexX = 0; indexX < xSize; indexX++)
            {
                if (nodeField[indexX, indexY].state == NodeState.empty)
                    isComplete = false;
                if (nodeField[indexX, indexY].state != NodeState.obstacle)
                    isObstaclesOnly = false;
            }
            if (isComplete && !isObstaclesOnly)
            {
                for (int indexX = 0; indexX < xSize; indexX++)
                {
                    nodeField[indexX, indexY].FlagToClear(0f);
                }
            }
        }
    }

    public void FlagAllNodes(bool withRandomTime)
    {
        foreach (Node node in nodeField)
        {
            // Skips nodes already flagged, empty nodes (also those whose chip is still in its destroy
            // animation) and obstacles, so obstacles survive a full clear.
            if (!node.HasFlag && node.chip != null && node.state == NodeState.chip)
            {
                node.FlagToClear(0.1f);
            }
        }
    }

    /// <summary>
    /// Starts Clear on every flagged node holding a chip, handing each one the shared list, then
    /// waits frame by frame until the list is empty before calling callback(true). This method
    /// never removes entries itself, so emptying the list is up to those Clear coroutines. With
    /// nothing flagged, the callback runs at once without yielding.
    /// </summary>
    public IEnumerator FastClearFlaggedNodes(System.Action<bool> callback)
    {
        List<Node> flaggedNodes = new List<Node>();
        for (var x = 0; x < nodeField.GetLength(0); x++)
        {
            for (var y = 0; y < nodeField.GetLength(1); y++)
            {
                var node = nodeField[x, y];
                if (node.HasFlag && node.chip != null)
                {
                    flaggedNodes.Add(node);
                    StartCoroutine(node.Clear(flaggedNodes));
                }
            }
        }

        while (flaggedNodes.Count > 0)
        {
            yield return null;
        }

        if (flaggedNodes.Count == 0)
        {
            callback(true);
        }
    }

    /// <summary>
    /// Starts Clear on each flagged chip node without tracking it. It calls callback(true) after a
    /// fixed one-second wait, whether or not the clears have finished.
    /// </summary>
    public IEnumerator ClearFlaggedNodes(System.Action<bool> callback)
    {

        for (var x = 0; x < nodeField.GetLength(0); x++)
        {
            for (var y = 0; y < nodeField.GetLength(1); y++)
            {
                var node = nodeField[x, y];
                if (node.HasFlag && node.chip != null)
                {
                    StartCoroutine(node.Clear());
                }
            }
        }

        yield return new WaitForSeconds(1.0f);
        callback(true);
    }

    /// <summary>
    /// Scans every node and counts those in the obstacle state at call time.
    /// </summary>
    public int GetObstaclesCount()
    {
        var obstacleCount = 0;
        foreach (Node node in nodeField)
        {
            if (node.state == NodeState.obstacle)
            {
                obstacleCount++;
            }
        }
        return obstacleCount;
    }

    /// <summary>
    /// Largest x among the points, never below 0 since maxValue starts at 0, and truncated by the
    /// int cast: x values 0, 1.5 and 2 give 2.
    /// </summary>
    private int TopX(Vector2[] array)
    {
        float maxValue = 0;
        foreach (Vector2 vec in array)
        {
            if (vec.x >= maxValue)
                maxValue = vec.x;
        }
        return (int)maxValue;
    }

    /// <summary>
    /// Same as TopX, for y.
    /// </summary>
    private int TopY(Vector2[] array)
    {
        float maxValue = 0;
        foreach (Vector2 vec in array)
        {
            if (vec.y >= maxValue)
                maxValue = vec.y;
        }
        return (int)maxValue;
    }

    /// <summary>
    /// Marks which of the four orthogonal neighbours are obstacles in the level file, so stones placed
    /// later count too; top is y + 1. Edge cells count no neighbours outside the field.
    /// </summary>
    private ObstacleConnections GetObstacleSurroundings(int nodeX, int nodeY)
    {
        ObstacleConnections obstacleConnections = new ObstacleConnections();
        if (nodeY + 1 < ySize && valueField[nodeX, nodeY + 1] > 0)
        {
            obstacleConnections.top = true;
            // count ends between 0 and 4 and equals the number of true flags.
            obstacleConnections.count += 1;
        }
        else
            obstacleConnections.top = false;
        if (nodeX + 1 < xSize && valueField[nodeX + 1, nodeY] > 0)
        {
            obstacleConnections.right = true;
            obstacleConnections.count += 1;
        }
        else
            obstacleConnections.right = false;
        if (nodeY > 0 && valueField[nodeX, nodeY - 1] > 0)
        {
            obstacleConnections.bottom = true;
            obstacleConnections.count += 1;
        }
        else
            obstacleConnections.bottom = false;
        if (nodeX > 0 && valueField[nodeX - 1, nodeY] > 0)
        {
            obstacleConnections.left = true;
            obstacleConnections.count += 1;
        }
        else
            obstacleConnections.left = false;
        return obstacleConnections;
    }

    /// <summary>
    /// Background scale grows linearly with grid size: a 10x10 field gets 1.18 on x and y, and z
    /// stays 1.
    /// </summary>
    private void ScaleBackground()
    {
        float scale = 0.118f;
        fieldBackground.localScale = new Vector3(scale * xSize, scale * ySize, 1);
    }
}
