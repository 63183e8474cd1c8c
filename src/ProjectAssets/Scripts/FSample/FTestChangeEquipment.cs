/*
 * Test harness that swaps skinned equipment parts on a character at runtime from the F1 to F7
 * keys. Removing a part destroys whatever transform FUtil.GetTransformByName returns for the name
 * under m_character. Adding a part briefly instantiates the prefab, copies each of its
 * SkinnedMeshRenderers onto a new child of m_character with the bones remapped by name to the
 * character's own skeleton, and then destroys the temporary copy. The character needs bones with
 * matching names, or the new renderer gets null bone entries.
 */
using UnityEngine;

public class FTestChangeEquipment : MonoBehaviour
{
    public GameObject m_character;

    public GameObject m_body001;
    public GameObject m_body012;
    public GameObject m_body008;

    void Update()
    {
        UpdateTest();
    }

    void UpdateTest()
    {
        if( Input.GetKeyUp( KeyCode.F1 ) )
        {
            RemoveEquipment("body");
        }

        if (Input.GetKeyUp(KeyCode.F2))
        {
            AddEquipment(m_body001);
        }

        if (Input.GetKeyUp(KeyCode.F3))
        {
            AddEquipment(m_body012);
        }

        if (Input.GetKeyUp(KeyCode.F4))
        {
            // Removing first keeps a single body part; F2 and F3 add without removing, so pressing
            // them again stacks another copy.
            RemoveEquipment("body");
            AddEquipment(m_body001);
        }

        if( Input.GetKeyUp( KeyCode.F5 ) )
        {
            RemoveEquipment("body");
            AddEquipment(m_body012);
        }

        if (Input.GetKeyUp(KeyCode.F6))
        {
            RemoveEquipment("body");
            AddEquipment(m_body008);
        }

        if (Input.GetKeyUp(KeyCode.F7))
        {
            RemoveEquipment("hair");
            AddEquipment("character/parts/hair_001");
        }
    }

    private void RemoveEquipment( string name )
    {
        Transform trans = FUtil.GetTransformByName( m_character.transform, name );
        // Nothing is removed when no part of that name exists.
        if( null == trans )
        {
            return;
        }

        Destroy( trans.gameObject );
    }

    private void AddEquipment( string path )
    {
        // Resources.Load takes a path relative to a Resources folder and yields null when no asset
        // exists there.
        GameObject go = Resources.Load( path ) as GameObject;
        AddEquipment( go );
    }

    private void AddEquipment(GameObject go)
    {
        GameObject temp = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);
        // Keeps the prefab's name instead of the "(Clone)" suffix Unity adds.
        temp.name = go.name;

        SkinnedMeshRenderer[] list = temp.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer rnd in list)
        {
            ProcessBonedObject(rnd);
        }

        // The instance only supplies meshes, materials and bone names, which have been copied by
        // now, so it is thrown away.
        Destroy(temp);
    }

    // SkinnedMeshRenderer 를 이용하여 bone을 설정한다.
    private void ProcessBonedObject(SkinnedMeshRenderer ThisRenderer)
    {
        GameObject ChildObject = new GameObject(ThisRenderer.gameObject.name);
        // Parenting under m_character puts the part in the character's hierarchy, where
        // RemoveEquipment searches.
        ChildObject.transform.parent = m_character.transform;

        SkinnedMeshRenderer NewRenderer = ChildObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;

        Transform[] NewBones = new Transform[ThisRenderer.bones.Length];
        for( int i = 0; i < ThisRenderer.bones.Length; i++ )
        {
            // Bones are looked up by name on the character, so the mesh deforms with the
            // character's animation and not with the discarded instance.
            NewBones[i] = FindChildByName( ThisRenderer.bones[i].name, m_character.transform );
        }

        NewRenderer.bones = NewBones;
        NewRenderer.sharedMesh = ThisRenderer.sharedMesh;
        NewRenderer.materials = ThisRenderer.materials;
    }

    /// <summary>
    /// Depth-first search that checks the root itself first and returns the first match in child
    /// order, or null when none matches.
    /// </summary>
    private Transform FindChildByName(string ThisName, Transform ThisGObj)
    {
        if( ThisGObj.name == ThisName )
        {
            return ThisGObj.transform;
        }

        Transform ReturnObj;
        foreach( Transform child in ThisGObj )
        {
            ReturnObj = FindChildByName(ThisName, child);
            if( ReturnObj != null )
            {
                return ReturnObj;
            }
        }

        return null;
    }
}
