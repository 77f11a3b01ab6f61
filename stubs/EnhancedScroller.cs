// Stand-in for the EnhancedScroller plug-in: a virtual list over its delegate's cells. The scroll
// position, the cell sizes and the viewport size decide which cells are in view; cells that leave
// the view are recycled, and a looping list wraps past its end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EnhancedUI
{
	public class SmallList<T>
	{
		readonly List<T> _items = new List<T>();
		public int Count { get { return _items.Count; } }
		public T this[int index] { get { return _items[index]; } set { _items[index] = value; } }
		public void Add(T item) { _items.Add(item); }
		public void Clear() { _items.Clear(); }
		public bool Contains(T item) { return _items.Contains(item); }
	}
}

namespace EnhancedUI.EnhancedScroller
{
	public interface IEnhancedScrollerDelegate
	{
		int GetNumberOfCells(EnhancedScroller scroller);
		float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
		EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
	}

	public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);
	public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);

	public class EnhancedScrollerCellView : MonoBehaviour
	{
		public int dataIndex;
		internal EnhancedScrollerCellView _prefab;
	}

	public class EnhancedScroller : MonoBehaviour
	{
		public enum TweenType { immediate }

		public bool Loop;
		public float viewportSize = 100;
		public IEnhancedScrollerDelegate Delegate;
		public ScrollerScrolledDelegate scrollerScrolled;
		public ScrollerTweeningChangedDelegate scrollerTweeningChanged;

		float[] _sizes = new float[0];
		float _position;
		readonly List<EnhancedScrollerCellView> _active = new List<EnhancedScrollerCellView>();
		readonly List<EnhancedScrollerCellView> _recycled = new List<EnhancedScrollerCellView>();

		float total { get { return _sizes.Sum(); } }

		public float ScrollPosition
		{
			get { return _position; }
			set
			{
				_position = Loop ? (total > 0 ? ((value % total) + total) % total : 0) : Mathf.Clamp(value, 0, Math.Max(0, total - viewportSize));
				refresh();
				if (scrollerScrolled != null) scrollerScrolled(this, new Vector2(0, total > viewportSize ? _position / (total - viewportSize) : 0), _position);
			}
		}

		public int StartDataIndex { get { return indexAt(_position); } }
		public int EndDataIndex { get { return indexAt(_position + viewportSize - 0.01f); } }

		int indexAt(float position)
		{
			if (_sizes.Length == 0) return 0;
			if (Loop) position = ((position % total) + total) % total;
			for (int i = 0; i < _sizes.Length; i++)
			{
				if (position < _sizes[i]) return i;
				position -= _sizes[i];
			}
			return _sizes.Length - 1;
		}

		public void ReloadData(float scrollPositionFactor = 0)
		{
			int count = Delegate.GetNumberOfCells(this);
			_sizes = new float[count];
			for (int i = 0; i < count; i++) _sizes[i] = Delegate.GetCellViewSize(this, i);
			foreach (EnhancedScrollerCellView cell in _active.ToList()) recycle(cell);
			ScrollPosition = scrollPositionFactor * Math.Max(0, total - viewportSize);
		}

		public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true, TweenType tweenType = TweenType.immediate, float tweenTime = 0)
		{
			ScrollPosition = _sizes.Take(Math.Max(0, dataIndex)).Sum() - scrollerOffset * viewportSize + cellOffset;
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
		{
			EnhancedScrollerCellView cell = _recycled.FirstOrDefault(c => c._prefab == cellPrefab);
			if (cell != null)
			{
				_recycled.Remove(cell);
				cell.gameObject.SetActive(true);
				return cell;
			}
			cell = (EnhancedScrollerCellView)Instantiate(cellPrefab);
			cell._prefab = cellPrefab;
			cell.transform.SetParent(transform);
			return cell;
		}

		void refresh()
		{
			if (_sizes.Length == 0) return;
			var inView = new List<int>();
			for (int i = StartDataIndex; ; i = (i + 1) % _sizes.Length)
			{
				inView.Add(i);
				if (i == EndDataIndex || inView.Count == _sizes.Length) break;
			}
			foreach (EnhancedScrollerCellView cell in _active.Where(c => !inView.Contains(c.dataIndex)).ToList()) recycle(cell);
			for (int n = 0; n < inView.Count; n++)
			{
				if (_active.Any(c => c.dataIndex == inView[n])) continue;
				EnhancedScrollerCellView cell = Delegate.GetCellView(this, inView[n], n);
				cell.dataIndex = inView[n];
				cell.gameObject.name = cell._prefab.gameObject.name + " " + inView[n];
				_active.Add(cell);
			}
		}

		void recycle(EnhancedScrollerCellView cell)
		{
			_active.Remove(cell);
			cell.gameObject.SetActive(false);
			_recycled.Add(cell);
		}
	}
}
