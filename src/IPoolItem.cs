/// <summary>
/// A script that ObjectPool tells when its object is reused or released.
/// </summary>
public interface IPoolItem {
	void AwakePoolItem();
	void OnReleasePoolItem();
}
