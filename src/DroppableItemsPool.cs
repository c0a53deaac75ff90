/*
 * Pre-instantiates count inactive copies of a pickup prefab into a FIFO queue. A null prefab
 * leaves the queue empty. Dequee returns null once the queue is empty, and Enqueue does not
 * deactivate the items it takes back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DroppableItemsPool<T> where T : PickUpBase
{
	Queue<T> queue = new Queue<T>();

	public DroppableItemsPool(T prefab, int count)
	{
		if (prefab != null)
		{
			for (int i = 0; i < count; i++)
			{
				T g = GameObject.Instantiate<T>(prefab);
				g.gameObject.SetActive(false);
				queue.Enqueue(g);
			}
		}
	}

	public Queue<T> Queue
	{
		get
		{
			return queue;
		}
	}

	public T Dequee
	{
		get
		{
			if (queue != null && queue.Count > 0)
				return queue.Dequeue();
			else
				return null;
		}
	}

	public void Enqueue(T item)
	{
		queue.Enqueue(item);
	}
}
