using System;

namespace Eve.Data {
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
