/*
 * Press Space to spawn random block prefabs on a grid laid out from a minimap texture. CreateArea
 * loads 32 prefabs from Resources and samples the texture at the centre of each of m_countX by
 * m_countY cells. Where a sampled pixel matches m_color within 0.01 on each channel, it
 * instantiates a random prefab on the XZ plane at y = -1 and names it with a running counter.
 */
using UnityEngine;

public class KAreaCreater : MonoBehaviour
{
    public int m_countX = 128;
    public int m_countY = 128; 

    const int prefabCount = 32;

    Color m_color = KUtil.ConvertColor(40.0f, 53.0f, 64.0f);
    GameObject[] prefabs = new GameObject[prefabCount];
    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            CreateArea();
        }
    }

    void CreateArea()
    {
        int i = 0;
        int bgIndex = 0;

        for (i = 0; i < prefabCount; i++)
        {
            // idx runs from 1 to 16 twice, and bgIndex is 0 for the first 16 prefabs and 1 for the
            // last 16 because it goes up once i reaches 15.
            int idx = (i % 16) + 1;
            string path = KString.Format("bg/geoms/block_{0}0{1:D2}", bgIndex, idx);
            prefabs[i] = Resources.Load(path) as GameObject;

            if (i == 15)
            {
                bgIndex += 1;
            }
        }

        Texture2D texture = Resources.Load("bg/mini_maps/mm201200") as Texture2D;

        int width = texture.width;
        int height = texture.height;

        // Integer division: a 1024-pixel-wide texture with 128 cells gives 8-pixel cells, sampled
        // at offset 4.
        int blockWidth = width / m_countX;
        int blockHeight = height / m_countY;

        int centerX = blockWidth / 2;
        int centerY = blockHeight / 2;

        int count = 0;

        for (int x = 0; x < m_countX; x++)
        {
            for (int y = 0; y < m_countY; y++)
            {
                int tx = centerX + x * blockWidth;
                int ty = centerY + y * blockHeight;

                // Spacing in the world is half the cell size, so with 8-pixel cells the blocks sit
                // at 4, 8, 12 and so on, while the samples are taken at 4, 12, 20.
                int cx = centerX + x * (blockWidth / 2);
                int cy = centerY + y * (blockHeight / 2);

                Color temp = texture.GetPixel(tx, ty);

                float delta = 0.01f;
                if (Mathf.Abs(m_color.r - temp.r) <= delta && Mathf.Abs(m_color.g - temp.g) <= delta && Mathf.Abs(m_color.b - temp.b) <= delta)
                {
                    Vector3 pos = new Vector3(cx, -1.0f, cy);
                    int index = Random.Range(0, prefabCount);
                    GameObject prefab = prefabs[index];
                    GameObject go = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
                    go.name = count.ToString();
                    count++;
                }
            }
        }
    }
}
