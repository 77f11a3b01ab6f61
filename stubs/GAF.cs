// Stand-in for the GAF animation plug-in: a baked movie clip that plays one frame per engine frame
// once play() is called and calls each trigger when its frame is reached.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GAFInternal.Core
{
	public class GAFBaseClip : MonoBehaviour { }
}

namespace GAF.Core
{
	public class GAFBakedMovieClip : GAFInternal.Core.GAFBaseClip
	{
		readonly List<KeyValuePair<int, Action<GAFInternal.Core.GAFBaseClip>>> _triggers = new List<KeyValuePair<int, Action<GAFInternal.Core.GAFBaseClip>>>();
		bool _playing;
		int _currentFrame;

		public void addTrigger(Action<GAFInternal.Core.GAFBaseClip> callback, int frame)
		{
			_triggers.Add(new KeyValuePair<int, Action<GAFInternal.Core.GAFBaseClip>>(frame, callback));
		}

		public void play() { _playing = true; }

		void Update()
		{
			if (!_playing) return;
			_currentFrame++;
			foreach (var trigger in _triggers.ToArray())
				if (trigger.Key == _currentFrame) trigger.Value(this);
		}
	}
}

// Imported by the scripts, nothing used.
namespace GAF.Assets { class GAFAssets { } }
namespace GAF.GAFProperties { class GAFProperties { } }
