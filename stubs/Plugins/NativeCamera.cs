// Stand-in for the native camera plug-in: the permission answer the app's CameraService gives.
public static class NativeCamera
{
	public enum Permission
	{
		Denied = 0,
		Granted = 1
	}
}
