/*
 * Static helpers over Unity's Resources folder and the transform tree. Each loader checks the
 * path, calls Resources.Load, and logs an error and returns null on an empty path, a failed load
 * or a wrong asset type. CreateGameObject builds on LoadGameObject to instantiate a prefab, and
 * the parented overload attaches it with a reset local transform. The other helpers build a
 * Resources-relative path, search a hierarchy by name, destroy children and set layers
 * recursively.
 */
using UnityEngine;

public class ResUtil
{
    /// <summary>
    /// The parent is checked before loading, so a null parent creates nothing; on success the
    /// instance sits at the parent's origin with identity rotation and unit scale.
    /// </summary>
    public static GameObject CreateGameObject(string _path, Transform parent)
    {
        if (null == parent)
        {
            Debug.LogError("ResUtil::CreateGameObject()[ transfrom == null ] path : " + _path);
            return null;
        }

        GameObject goIns = CreateGameObject(_path);
        if (null == goIns)
        {
            return null;
        }

        SetAttach(goIns.transform, parent);

        return goIns;
    }

    public static GameObject CreateGameObject(string _path)
    {
        GameObject goRes = LoadGameObject(_path);
        if (null == goRes)
        {
            Debug.LogError("ResUtil::CreateGameObject() LoadGameObject [ goRes == null ] path : " + _path);
            return null;
        }

        // The loaded prefab asset only serves as the template; the returned object is the clone.
        GameObject goIns = Object.Instantiate(goRes) as GameObject;
        if (null == goIns)
        {
            Debug.LogError("ResUtil::CreateGameObject() Instantiate [ null == goIns ] path : " + _path);
            return null;
        }

        return goIns;
    }

    public static GameObject LoadGameObject(string _path)
    {
        if (_path == null || _path.Length == 0)
        {
            Debug.LogError("ResUtil::LoadGameObject() [ null == _path ]");
            return null;
        }

        // Resources.Load takes a path relative to a Resources folder, without extension; the
        // as-cast gives null when the asset exists but is not a GameObject, which lands in the
        // same error branch.
        var goRes = Resources.Load(_path) as GameObject;
        if (null == goRes)
        {
            Debug.LogError("ResUtil::LoadGameObject() [ null == GameObject ] : " + _path);
            return null;
        }

        return goRes;
    }
    public static Texture Loadtexture(string _path)
    {
        if (_path == null || _path.Length == 0)
        {
            Debug.LogError("ResUtil::Loadtexture() [ null == _path ]");
            return null;
        }
        var goRes = Resources.Load(_path) as Texture;
        if (null == goRes)
        {
            Debug.LogError("ResUtil::Loadtexture() [ null == Texture ] : " + _path);
            return null;
        }
        return goRes;
    }
    public static Material LoadMaterial(string _path)
    {
        if (_path == null || _path.Length == 0)
        {
            Debug.LogError("ResUtil::Loadtexture() [ null == _path ]");
            return null;
        }
        var goRes = Resources.Load(_path) as Material;
        if (null == goRes)
        {
            Debug.LogError("ResUtil::Loadtexture() [ null == Material ] : " + _path);
            return null;
        }
        return goRes;
    }

    public static AudioClip LoadAudioClip(string _path)
    {
        if (_path == null || _path.Length == 0)
        {
            Debug.LogError("ResUtil::LoadAudioClip() [ null == _path ]");
            return null;
        }

        var goRes = Resources.Load(_path) as AudioClip;
        if (null == goRes)
        {
            Debug.LogError("ResUtil::LoadAudioClip() [ null == AudioClip ] : " + _path);
            return null;
        }

        return goRes;
    }

    public static TextAsset LoadTextAsset(string _path)
    {
        if (_path == null || _path.Length == 0)
        {
            Debug.LogError("ResUtil::LoadTextAsset() [ null == _path ]");
            return null;
        }

        // Unlike the other loaders, this passes the type, so Resources.Load looks only for a
        // TextAsset at that path.
        var goRes = Resources.Load(_path, typeof(TextAsset)) as TextAsset;
        if (null == goRes)
        {
            Debug.LogError("ResUtil::LoadTextAsset() [ null == TextAsset ] : " + _path);
            return null;
        }

        return goRes;
    }

    public static Sprite LoadSprite(string strPath)
    {
        // A null or empty path returns null silently here, whereas the other loaders log it.
        if (strPath == null || strPath.Length == 0)
            return null;

        Sprite resource = Resources.Load<Sprite>(strPath);
        if (null == resource)
        {
            Debug.LogError("ResUtil::LoadSprite() [ null == Sprite ] : " + strPath);
            return null;
        }
        return resource;
    }

    public static void SetAttach(Transform tChild, Transform tParent)
    {
        if (null == tChild)
        {
            Debug.LogError("ResUtil::SetAttach() [ null == tChild ]");
            return;
        }

        // Setting parent keeps the world position, so the next lines overwrite the local values to
        // seat the child exactly at the parent's origin.
        tChild.parent = tParent;
        tChild.localPosition = Vector3.zero;
        tChild.localRotation = Quaternion.identity;
        tChild.localScale = Vector3.one;
    }

    public static void SetAttach(Transform tChild, Transform tParent, Vector3 tLocalPosition, Vector3 tLocalScale)
    {
        if (null == tChild)
        {
            Debug.LogError("ResUtil::SetAttach() [ null == tChild ]");
            return;
        }

        tChild.parent = tParent;
        tChild.localPosition = tLocalPosition;
        tChild.localRotation = Quaternion.identity;
        tChild.localScale = tLocalScale;
    }

    /// <summary>
    /// Lowercases the whole source path, then keeps every folder after the first folder named
    /// resources and appends strName, which is not lowercased. Example: Assets/Resources/UI/Icons
    /// with star gives ui/icons/star; with no resources folder the result is just strName.
    /// </summary>
    public static string GetEditSelectResPath(string sourcePath, string strName)
    {
        string path = string.Empty;

        sourcePath = sourcePath.ToLower();
        string[] resourcesPath = sourcePath.Split('/');
        bool bSearch = false;
        foreach (string folderName in resourcesPath)
        {
            if (bSearch)
            {
                path = path + folderName + "/";
            }
            if (folderName.CompareTo("resources") == 0)
            {
                bSearch = true;
            }
        }
        path += strName;
        return path;
    }

    /// <summary>
    /// Depth-first pre-order search: it checks this transform before its children and returns the
    /// first match, or null. _trn must not be null, since its name is read first.
    /// </summary>
    public static Transform FindName(Transform _trn, string _name)
    {
        if (_trn.name == _name)
        {
            return _trn;
        }

        for (int i = 0; i < _trn.childCount; i++)
        {
            Transform t = FindName(_trn.GetChild(i), _name);
            if (t != null)
            {
                return t;
            }
        }

        return null;
    }

    /// <summary>
    /// Only the children are destroyed, not _trn itself; Object.Destroy removes them at the end of
    /// the frame, so childCount stays steady during the loop.
    /// </summary>
    public static void DestoryChild(Transform _trn)
    {
        if (null == _trn)
        {
            return;
        }

        for (int i = 0; i < _trn.childCount; i++)
        {
            Transform t = _trn.GetChild(i);
            if (null == t)
            {
                continue;
            }

            Object.Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Recurses depth-first, so every descendant gets the named layer while _trn itself keeps its
    /// own.
    /// </summary>
    public static void SetChildLayer(Transform _trn, string _str)
    {
        if (null == _trn)
        {
            return;
        }

        for (int i = 0; i < _trn.childCount; i++)
        {
            Transform t = _trn.GetChild(i);
            if (null == t)
            {
                continue;
            }

            t.gameObject.layer = LayerMask.NameToLayer(_str);
            SetChildLayer(t , _str);
        }
    }
}
