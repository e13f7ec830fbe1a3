//Doubly linked list of elements that carry their own links (intrusive), so inserting and removing never allocates.
//An element belongs to at most one list at a time.
public class List {
	// Base of anything stored in a list; subclasses add the data
	public class Element {
		internal Element prev;
		internal Element next;
		internal List owner;
	}

	private Element head;
	private Element tail;
	// The element NextEnumeration moves to; kept up to date by Remove, so the current element
	// (or any other) can be removed while enumerating.
	private Element enumNext;
	private Element enumCurrent;

	public List() {
	}

	// Add an element at the front of the list
	public void InsertHead(Element elem) {
		// An element already in a list is moved, never linked twice.
		if (elem.owner != null)
			elem.owner.Remove(elem);
		elem.owner = this;
		elem.prev = null;
		elem.next = head;
		if (head != null)
			head.prev = elem;
		else
			tail = elem;
		head = elem;
	}

	// Add an element at the end of the list
	public void InsertTail(Element elem) {
		if (elem.owner != null)
			elem.owner.Remove(elem);
		elem.owner = this;
		elem.next = null;
		elem.prev = tail;
		if (tail != null)
			tail.next = elem;
		else
			head = elem;
		tail = elem;
	}

	// First element, null if the list is empty
	public Element GetHead() {
		return head;
	}

	// Last element, null if the list is empty
	public Element GetTail() {
		return tail;
	}

	// Unlink an element; null, or an element of another list, is ignored
	public void Remove(Element elem) {
		if (elem == null || elem.owner != this)
			return;
		if (elem == enumNext)
			enumNext = elem.next;
		if (elem == enumCurrent)
			enumCurrent = null;

		if (elem.prev != null)
			elem.prev.next = elem.next;
		else
			head = elem.next;
		if (elem.next != null)
			elem.next.prev = elem.prev;
		else
			tail = elem.prev;

		elem.prev = null;
		elem.next = null;
		elem.owner = null;
	}

	// Start an enumeration from the head; NextEnumeration then moves to the first element.
	// Returns false when there is nothing to enumerate.
	public bool ResetEnumeration() {
		enumCurrent = null;
		enumNext = head;
		return (head != null);
	}

	// Move to the next element; false once the end is passed
	public bool NextEnumeration() {
		enumCurrent = enumNext;
		if (enumCurrent == null)
			return false;
		enumNext = enumCurrent.next;
		return true;
	}

	// The element NextEnumeration moved to, null if it has since been removed
	public Element GetCurrentEnumeration() {
		return enumCurrent;
	}
}
