using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Memory management where we can recycle objects instead of creating and destroying them
public class Heap: Stack {
	// Private
	private Stack usedElements;
	private bool trackUsedItems = true;
	
	// Default constructor
	public Heap() 
	{
		// Holds elements handed out by Alloc, so Free can find them and return them to the pool.
		usedElements = new Stack();
	}
	
	// Create a new object of the type the heap is designed to manage
	public virtual System.Object CreateItem() {
		// Returns null unless a subclass overrides it, so pre-created items hold null data.
		return null;
	}
	
	// Utilties for the heap
	// Configure the heap to track which items are used or unused - default true
	public bool TrackUsedItems {
		get {
			return trackUsedItems;
		}	
		set {
			trackUsedItems = value;
		}
	}
	
	// Get the used list
	public Stack UsedList {
		get {
			return usedElements;
		}
	}
	
	// Initialize the heap with a batch of items
	public bool InitializeHeap(int preCreateSize) {
		for(int i = 0; i < preCreateSize; i += 1) {
			// Create a new item
			HeapElement element = new HeapElement();
			// Each pre-created element is pushed straight into the free pool.
			element.data = CreateItem();
			Push(element);
		}
		return true;
	}

	// Allocate an item from the heap and mark it as used
	protected virtual System.Object Alloc() {
		// Check to see if the heap is empty
		if (IsEmpty)
			return CreateItem();
		
		// Get the next element
		HeapElement heapElement = Pop() as HeapElement;
		// The element moves to the used stack so its data can be matched again in Free.
		usedElements.Push(heapElement);
		
		// Return the data
		return heapElement.data;
	}
	
	// Free an item data to be used by the heap
	public void Free(System.Object data) {
		if(TrackUsedItems) {
			// Remove item from the used heap
			usedElements.ResetEnumeration();
			while(usedElements.NextEnumeration()) {
				HeapElement heapElement = usedElements.GetCurrentEnumeration() as HeapElement;
				// Matching is by reference, so only the exact object returned by Alloc is found.
				if(heapElement.data == data) {
					usedElements.Remove(heapElement);
					Push(heapElement);
					return;
				}
			}
			// Logging does not stop execution; the object is still wrapped and pooled below.
			Debug.LogError("Unable to locate object in the used heap.");
		}
		
		// Create a new heap element or reuse one if there is some hanging about
		HeapElement element;
		if(usedElements.IsEmpty) {
			element = new HeapElement();
		}
		else {
			// Reuses a spare wrapper instead of allocating a new one.
			element = usedElements.Pop() as HeapElement;
		}
		element.data = data;
		Push(element);
	}
	
	// An element for storing heap items
	public class HeapElement: List.Element {
		public object data;
	}
}
