using UnityEngine;

/// <summary>
/// Defines a "Prefab Pool" that PUN can use when it runs out of simple Instantiate and Destroy options. 
/// </summary>
/// <remarks>
/// Having a custom pool allows you to optimize the way they are re-used.
/// 
/// Example: You could keep them deactivated on destroy and just activate them when PUN uses Instantiate again.
/// </remarks>
/// <see cref="PhotonNetwork.PrefabPool"/>
/// <see cref="DefaultPool"/>
/// <see cref="PhotonNetwork.Instantiate"/>
public interface IPunPrefabPool
{
    /// <summary>
    /// Called to get an instance of a networked GameObject.
    /// </summary>
    /// <remarks>
    /// The parameters passed here are usually passed into PhotonNetwork.Instantiate.
    /// The position and rotation can be passed into the existing prefab or set afterwards.
    /// 
    /// Be aware that initializing order is different to Unity's instantiation of a new GameObject. 
    /// When PhotonNetwork.Instantiate calls into Unity's Object.Instantiate, the new GameObject is 
    /// immediately initialized (Awake, OnEnable, etc). 
    /// 
    /// When you implement this method and instantiate a prefab, you have to take care of initializing
    /// (if needed). If you keep instances deactivated, the New GameObject won't have been initialized.
    /// </remarks>
    /// <param name="prefabId">The id of this prefab.</param>
    /// <param name="position">The position for the instantiated object.</param>
    /// <param name="rotation">The rotation for the instantiated object.</param>
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);

    /// <summary>
    /// Called to destroy a networked GameObject. Usually by PhotonNetwork.Destroy.
    /// </summary>
    /// <param name="gameObject">The instance to destroy.</param>
    void Destroy(GameObject gameObject);
}
