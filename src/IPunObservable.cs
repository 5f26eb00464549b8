/// <summary>
/// This interface is used as definition of the OnPhotonSerializeView method.
/// It is not mandatory to implement it but it makes the implementation of that method less error-prone.
/// 
/// Unfortunately in Unity we can't define an interface for the constructor Method, because interfaces can't enforce static methods and the constructor has the same name as the class.
/// </summary>
public interface IPunObservable
{
    /// <summary>
    /// PUN calls this both to write and to read state, depending on the stream's direction.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
