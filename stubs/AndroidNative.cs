// Stand-in for the Android native plug-in (a device, not rebuilt): the storage and camera permissions
// and the system dialogs. Dialogs and permission requests wait for the host's answer; grants are kept
// in the save folder, as a device keeps an app's grants.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public enum AN_ManifestPermission { WRITE_EXTERNAL_STORAGE, CAMERA }

public enum AN_PermissionState { PERMISSION_GRANTED, PERMISSION_STATE_GRANTED = PERMISSION_GRANTED, PERMISSION_DENIED }

public enum AndroidDialogResult { YES, NO }

public enum AndroidDialogTheme { ThemeDeviceDefaultDark }

public static class AN_MenifestPermissionMethods
{
	public static string GetFullName(this AN_ManifestPermission permission) { return "android.permission." + permission; }
}

public class AN_GrantPermissionsResult
{
	public Dictionary<AN_ManifestPermission, AN_PermissionState> RequestedPermissionsState = new Dictionary<AN_ManifestPermission, AN_PermissionState>();
}

public class PermissionsManager
{
	static string grantsFile { get { return Path.Combine(Application.persistentDataPath, "permissions.txt"); } }
	static AN_ManifestPermission[] _requested;
	public static readonly PermissionsManager Instance = new PermissionsManager();
	public static event Action<AN_GrantPermissionsResult> ActionPermissionsRequestCompleted;

	public static bool IsPermissionGranted(AN_ManifestPermission permission)
	{
		return File.Exists(grantsFile) && File.ReadAllLines(grantsFile).Contains(permission.ToString());
	}

	public void RequestPermissions(AN_ManifestPermission[] permissions)
	{
		_requested = permissions;
		Debug.Log("system: allow " + string.Join(", ", Array.ConvertAll(permissions, p => p.GetFullName())) + "? (grant / deny)");
	}

	/// <summary>The player answers the system's permission request.</summary>
	public static bool answer(bool grant)
	{
		if (_requested == null) return false;
		AN_GrantPermissionsResult result = new AN_GrantPermissionsResult();
		foreach (AN_ManifestPermission p in _requested)
		{
			if (grant) File.AppendAllLines(grantsFile, new[] { p.ToString() });
			result.RequestedPermissionsState[p] = grant ? AN_PermissionState.PERMISSION_GRANTED : AN_PermissionState.PERMISSION_DENIED;
		}
		_requested = null;
		if (ActionPermissionsRequestCompleted != null) ActionPermissionsRequestCompleted(result);
		return true;
	}

	public static void reset() { _requested = null; ActionPermissionsRequestCompleted = null; AndroidDialog._open = null; }
}

public class AndroidDialog
{
	internal static AndroidDialog _open;
	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidDialog Create(string title, string message)
	{
		Debug.Log("dialog: " + title + ": " + message + " (yes / no)");
		return _open = new AndroidDialog();
	}

	/// <summary>The player answers the open dialog.</summary>
	public static bool answer(bool yes)
	{
		AndroidDialog dialog = _open;
		if (dialog == null) return false;
		_open = null;
		if (dialog.ActionComplete != null) dialog.ActionComplete(yes ? AndroidDialogResult.YES : AndroidDialogResult.NO);
		return true;
	}
}

public static class AN_PoupsProxy
{
	public static void showMessage(string title, string message, AndroidDialogTheme theme)
	{
		Debug.Log("message: " + title + ": " + message);
	}
}
