namespace Eve.Data {
  /// <summary>
  /// All associations must implement this class.  For example, services in a station are
  /// determined with an EveAssociation
  /// </summary>
  /// <typeparam name="T1"></typeparam>
  /// <typeparam name="T2"></typeparam>
  public abstract class EveAssociation<T1, T2> {
    /// <summary>
    /// Both ends are fixed at construction. Subclasses expose them under their own names through
    /// From and To.
    /// </summary>
    private T1 from;
    private T2 to;

    internal Database db;

    protected T1 From {
      get { return from; }
    }

    protected T2 To {
      get { return to; }
    }

    internal EveAssociation(Database db, T1 from, T2 to) {
      this.db = db;
      this.from = from;
      this.to = to;
    }
  }

  /// <summary>
  /// Three-part association, where the third value is an extra key, such as a timestamp, that
  /// separates rows sharing the same from and to. The db field is internal so subclasses can load
  /// related data lazily.
  /// </summary>
  public abstract class EveAssociation<T1, T2, T3> {
    private T1 from;
    private T2 to;
    private T3 index;

    internal Database db;

    protected T1 From {
      get { return from; }
    }

    protected T2 To {
      get { return to; }
    }

    protected T3 Index {
      get { return index; }
    }

    internal EveAssociation(Database db, T1 from, T2 to, T3 index) {
      this.db = db;
      this.from = from;
      this.to = to;
      this.index = index;
    }
  }
}
