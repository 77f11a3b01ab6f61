// Stand-in for the VoxelBusters native media library (a device, not rebuilt): picking a photo answers
// with the one the host set (a blank image of its size) or a cancelled pick; a screenshot saved to
// the gallery is a blank file in a gallery folder under persistentDataPath.
using System;
using System.IO;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public enum eImageSource { IMAGE_SOURCE_PHOTO_LIBRARY, IMAGE_SOURCE_CAMERA }

	public enum ePickImageFinishReason { SUCCESS, CANCELLED }

	public static class NPBinding
	{
		public static readonly MediaLibrary.MediaLibrary MediaLibrary = new MediaLibrary.MediaLibrary();
	}
}

namespace VoxelBusters.NativePlugins.MediaLibrary
{
	public class MediaLibrary
	{
		/// <summary>The photo the player picks or takes next; null cancels the pick.</summary>
		public static Texture2D photo;

		public void PickImage(eImageSource source, float scaleFactor, Action<ePickImageFinishReason, Texture2D> onCompletion)
		{
			Texture2D picked = photo == null ? null : new Texture2D(photo.width, photo.height);
			onCompletion(picked == null ? ePickImageFinishReason.CANCELLED : ePickImageFinishReason.SUCCESS, picked);
		}

		public void SaveScreenshotToGallery(Action<bool> onCompletion)
		{
			bool saved;
			try
			{
				string gallery = Path.Combine(Application.persistentDataPath, "gallery");
				Directory.CreateDirectory(gallery);
				File.WriteAllBytes(Path.Combine(gallery, "screenshot-" + DateTime.Now.Ticks + ".png"), new byte[0]);
				saved = true;
			}
			catch (IOException)
			{
				saved = false;
			}
			onCompletion(saved);
		}
	}
}
