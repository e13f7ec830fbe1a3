//Stack LIFO(last in first out). Stores data that got pushed in it and then can pop that data out at a later time from newest to oldest
public class Stack: List {
	// Push an element onto the stack
	public void Push(Element elem) {
		InsertTail(elem);
	}

	// Pop the top element from the stack, will return null if the stack is empty
	public Element Pop() {
		// On an empty stack GetTail gives null, and that null is what Pop passes to Remove and
		// returns.
		Element elem = GetTail();
		Remove(elem);
		return elem;
	}

	// Returns true if the stack is empty (ie. Pop will return null)
	public bool IsEmpty {
		// The tail is the top, so a null tail means nothing is left to pop.
		get { return (GetTail() == null); }
	}
}
