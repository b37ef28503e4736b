/*
 * Wraps a List<T> so that every member performs its list operation while holding one private lock.
 * ConvertAll and ForEach instead walk a ToArray snapshot and call back without the lock. XML
 * serialization writes the inner list inside a SafeList element, and ReadXml replaces the inner
 * list from that same layout. Separate calls, such as Count followed by the indexer, are not
 * atomic together.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
namespace Utility

{
    [Serializable]
    public class ThreadSafeList<T> : IXmlSerializable
    {
        private List<T> _safeList;

        private object _locker = new object();

        public ThreadSafeList()
        {
            lock (_locker)
            {
                _safeList = new List<T>();
            }
        }
        public ThreadSafeList(IEnumerable<T> collection)
        {
            lock (_locker)
            {
                _safeList = new List<T>(collection);
            }
        }
        public int Count
        {
            get
            {
                lock (_locker)
                {
                    // Reports 0 rather than throwing if the inner list is null.
                    return _safeList != null ? _safeList.Count : 0;
                }
            }
        }
        public T this[int index]
        {
            get
            {
                lock (_locker)
                {
                    // Indexes outside 0..Count−1 throw from the inner List.
                    return _safeList[index];
                }
            }
            set
            {
                lock (_locker)
                {
                    _safeList[index] = value;
                }
            }
        }
        public void Add(T item)
        {
            lock (_locker)
            {
                _safeList.Add(item);
            }
        }
        public void AddRange(IEnumerable<T> collection)
        {
            lock (_locker)
            {
                _safeList.AddRange(collection);
            }
        }
        public List<TOutput> ConvertAll<TOutput>(Func<T, TOutput> func)
        {
            var tmpresult = new List<TOutput>();
            // Walks a copy taken under the lock, so items another thread removes or inserts
            // meanwhile are neither skipped nor repeated.
            foreach (var item in ToArray())
            {
                tmpresult.Add(func(item));
            }
            return tmpresult;
        }
        public bool Contains(T item)
        {
            lock (_locker)
            {
                return _safeList.Contains(item);
            }
        }
        public void Clear()
        {
            lock (_locker)
            {
                _safeList.Clear();
            }
        }
        public bool Exists(Predicate<T> match)
        {
            lock (_locker)
            {
                // The predicate runs while the lock is held, so a slow predicate blocks every
                // other caller until it returns.
                return _safeList.Exists(match);
            }
        }
        public ThreadSafeList<T> FindAll(Predicate<T> match)
        {
            lock (_locker)
            {
                // The result is a separate list with its own lock; the items themselves are the
                // same references, not copies.
                return new ThreadSafeList<T>(_safeList.FindAll(match));
            }
        }

        public int FindIndex(Predicate<T> match)
        {
            lock (_locker)
            {
                return _safeList.FindIndex(match);
            }
        }
        public void ForEach(Action<T> action)
        {
            // Walks a copy taken under the lock; the action runs without the lock held.
            foreach (var item in ToArray())
            {
                action(item);
            }
        }

        public void Insert(int index, T item)
        {
            lock (_locker)
            {
                _safeList.Insert(index, item);
            }
        }
        public int IndexOf(T item)
        {
            lock (_locker)
            {
                return _safeList.IndexOf(item);
            }
        }
        public bool Remove(T item)
        {
            lock (_locker)
            {
                return _safeList.Remove(item);
            }
        }
        public void RemoveAt(int index)
        {
            lock (_locker)
            {
                _safeList.RemoveAt(index);
            }
        }
        public T[] ToArray()
        {
            lock (_locker)
            {
                return _safeList.ToArray();
            }
        }

        public XmlSchema GetSchema()
        {
            lock (_locker)
            {
                // Returning null is the usual IXmlSerializable answer when no schema is supplied.
                return null;
            }
        }
        public void ReadXml(XmlReader reader)
        {
            lock (_locker)
            {
                // An empty wrapper element is consumed and the current contents are left as they
                // are.
                bool wasEmpty = reader.IsEmptyElement;
                reader.Read();
                if (wasEmpty)
                    return;
                // Each SafeList child replaces the inner list, so if there are several, the last
                // one wins. The reader then consumes the closing wrapper element.
                while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
                {
                    XmlSerializer xs = new XmlSerializer(typeof(List<T>));
                    reader.ReadStartElement("SafeList");//直接指定XML Element  
                    this._safeList = (List<T>)xs.Deserialize(reader);
                    reader.ReadEndElement();                    //Read End Element to close Read operation  
                    reader.MoveToContent();
                }
                reader.ReadEndElement();
            }
        }
        public void WriteXml(XmlWriter writer)
        {
            lock (_locker)
            {
                // Writes the layout that ReadXml expects: a SafeList element holding the List<T>
                // serialization.
                var xs = new XmlSerializer(typeof(List<T>));
                writer.WriteStartElement("SafeList");
                xs.Serialize(writer, _safeList);
                writer.WriteEndElement();
            }
        }
    }
}
