using UnityEngine;

/// <summary>
/// 必备方法
/// </summary>
public class UtilityFunc : MonoBehaviour
{
    /// <summary>
    /// 获取预制体游戏物体 自动实例化 parent设置为Canvas方便查找
    /// </summary>
    /// <param name="prefabPath"></param>
    /// <returns></returns>
    public static GameObject CreatePrefab(string prefabPath, Transform parent)
    {
        // Resources.Load returns null for an unknown path.
        GameObject target = Resources.Load<GameObject>(prefabPath);
        return Instantiate(target, parent);
    }

    /// <summary>
    /// 获取预制体游戏物体 自动实例化 parent可设置为空
    /// </summary>
    /// <param name="prefabPath"></param>
    /// <returns></returns>
    public static GameObject CreatePrefab(string prefabPath, Vector3 position, Transform parent = null)
    {
        // Uses the prefab's own rotation. A null parent places the object at the scene root.
        GameObject target = Resources.Load<GameObject>(prefabPath);
        if (parent == null)
        {
            //却是方法不同
            return Instantiate(target, position, target.transform.rotation);
        }
        return Instantiate(target, position, target.transform.rotation, parent);
    }

    /// <summary>
    /// 通过传下来的父物体 路径 返回他的transform如果是null 就输出错误
    /// </summary>
    /// <param name="tran_parent"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static Transform TransformFind(Transform tran_parent, string path)
    {
        // Transform.Find takes a '/'-separated path below the parent. A miss is logged and null is
        // returned.
        Transform tran_tar = tran_parent.Find(path);
        if (tran_tar == null)
        {
            Debug.LogError("路径错误 " + tran_parent.name + '/' + path + "没找到");
        }
        return tran_tar;
    }

    /// <summary>
    /// 通过tran路径找到对应的Compoent组件 首先通过TransformFind找到对应的Transform
    /// 然后调用getCompoent方法
    /// </summary>
    /// <typeparam name="T">组件类型</typeparam>
    /// <param name="tran_parent">父物体</param>
    /// <param name="path">路径</param>
    /// <returns></returns>
    public static T FindCompoentByPath<T>(Transform tran_parent, string path)
    {
        Transform tran = TransformFind(tran_parent, path);
        if (tran != null)
        {
            T target = tran.GetComponent<T>();
            // The Equals(null) check catches Unity's missing-component objects, which are not
            // reference-null for a generic T.
            if (target == null || target.Equals(null))
            {
                Debug.Log(tran_parent.name + '/' + path + " 物体上没有 " + typeof(T) + " 组件");
            }
            return target;
        }
        // An unknown path returns default(T), which is null for components.
        return default(T);
    }
}
