using System;
using System.Collections.Generic;

//A named tree of data: each database holds typed entries (int, float, string, bool) by key and an ordered list of named sub-databases.
//Keys and names compare exactly. A value is read back only as the type it was stored with.
public class Database {
	private string name;
	// The database that made this one. A sub-database with another owner is shared (see CreateSubDBCloneOf).
	private Database owner;
	private List<Database> subDBs = new List<Database>();
	private Dictionary<string, object> entries = new Dictionary<string, object>();

	public Database() {
		name = String.Empty;
	}

	private Database(string name, Database owner) {
		this.name = name;
		this.owner = owner;
	}

	public string DBName {
		get { return name; }
	}

	// Add a new empty sub-database at the end
	public Database CreateSubDB(string name) {
		Database db = new Database(name, this);
		subDBs.Add(db);
		return db;
	}

	// Add a new sub-database that starts with the entries and sub-databases of source.
	// The sub-databases are shared with source, not copied: use CloneSubDBNamed before changing one.
	public Database CreateSubDBCloneOf(Database source, string name) {
		Database db = CreateSubDB(name);
		db.entries = new Dictionary<string, object>(source.entries);
		db.subDBs.AddRange(source.subDBs);
		return db;
	}

	// Give this database its own deep copy of a shared sub-database, in the same position, and return it.
	// A sub-database this one already owns is returned as it is; null if there is none of that name.
	public Database CloneSubDBNamed(string name) {
		int index = IndexOfSubDB(name);
		if (index < 0)
			return null;
		Database db = subDBs[index];
		if (db.owner != this) {
			db = db.CopyFor(this);
			subDBs[index] = db;
		}
		return db;
	}

	// Take a sub-database out of this database only; a shared one stays in the others
	public void RemoveSubDB(string name) {
		int index = IndexOfSubDB(name);
		if (index >= 0)
			subDBs.RemoveAt(index);
	}

	public int GetNumSubDB() {
		return subDBs.Count;
	}

	// Sub-database by position, in the order they were added; null when out of range
	public Database GetSubDB(int index) {
		if (index < 0 || index >= subDBs.Count)
			return null;
		return subDBs[index];
	}

	// Sub-database by name, null if there is none
	public Database GetSubDB(string name) {
		int index = IndexOfSubDB(name);
		return (index < 0) ? null : subDBs[index];
	}

	public void AddIntEntry(string key, int value) {
		entries[key] = value;
	}

	public void AddFloatEntry(string key, float value) {
		entries[key] = value;
	}

	public void AddStringEntry(string key, string value) {
		entries[key] = value;
	}

	public void AddBoolEntry(string key, bool value) {
		entries[key] = value;
	}

	// Set an int entry, adding it if the key is new
	public void ReplaceIntEntry(string key, int value) {
		entries[key] = value;
	}

	// def when the key is absent or holds another type (a float price reads as def)
	public int GetIntValue(string key, int def) {
		object value;
		if (entries.TryGetValue(key, out value) && value is int)
			return (int)value;
		return def;
	}

	// def when the key is absent or holds another type
	public float GetFloatValue(string key, float def) {
		object value;
		if (entries.TryGetValue(key, out value) && value is float)
			return (float)value;
		return def;
	}

	// String.Empty when the key is absent or holds another type
	public string GetStringValue(string key) {
		object value;
		if (entries.TryGetValue(key, out value) && value is string)
			return (string)value;
		return String.Empty;
	}

	// The text in the current language of the key that the entry holds
	public string GetLocalizedStringValue(string key) {
		return Localize.Instance.GetText(GetStringValue(key));
	}

	public bool HasString(string key) {
		object value;
		return entries.TryGetValue(key, out value) && value is string;
	}

	private int IndexOfSubDB(string name) {
		for (int i = 0; i < subDBs.Count; i++) {
			if (subDBs[i].name == name)
				return i;
		}
		return -1;
	}

	private Database CopyFor(Database newOwner) {
		Database copy = new Database(name, newOwner);
		copy.entries = new Dictionary<string, object>(entries);
		foreach (Database db in subDBs)
			copy.subDBs.Add(db.CopyFor(copy));
		return copy;
	}
}
