/*
 * Keeps a growing list of UI items that are reused by index. GetItem either reactivates an
 * existing item or creates and appends a new one, and SetActive shows or hides all items at once.
 * Clear only drops the references and does not destroy anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
	public class UIItemPool<T> where T : BaseUICtrlItem, new ()
	{
		private List<T> _itemList = new List<T>();

		public List<T> ItemList
		{
			get {return _itemList;}
		}

		public int Count
		{
			get {return _itemList.Count;}
		}

		public void Clear()
		{
			_itemList.Clear();
		}
		
		public T GetItem(int index)
		{
			if (index < _itemList.Count)
			{
				T t = _itemList[index];
				t.UITrans.gameObject.SetActive(true);
				return _itemList[index];
			}
			
			// A new item is always appended at the end, whatever the index: asking for index 5
			// with 3 items stored creates the item at position 3. This overload does not call
			// Init.
			T newT = new T();
			_itemList.Add(newT);
			
			return newT;
		}
		
		public T GetItem(int index, Transform parent, Vector3 pos)
		{
			if (index < _itemList.Count)
			{
				T t = _itemList[index];
				t.UITrans.gameObject.SetActive(true);
				t.UITrans.localPosition = pos;
				return t;
			}
			
			T newT = new T();
			newT.Init(parent, pos);
			
			_itemList.Add(newT);
			
			return newT;
		}
		
		public void Remove(T item)
		{
			_itemList.Remove(item);
		}
		
		public void Add(T item)
		{
			_itemList.Add(item);
		}
		
		public void Insert(int num, T item)
		{
			_itemList.Insert(num, item);
		}
		
		public void SetActive(bool isActive)
		{
			for (int i = 0; i < _itemList.Count; ++i)
			{
				_itemList[i].UITrans.gameObject.SetActive(isActive);
			}
		}
	}
}
