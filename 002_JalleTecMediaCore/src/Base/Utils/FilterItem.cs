using System;
using System.Collections.Generic;
using JalleTec.Media.Core.Base.Filter;

namespace JalleTec.Media.Core.Base.Utils
{
    /// <summary>One parameter of a filter, set by class id when the filter is configured.</summary>
    public class FilterParam
    {
        public FilterParam(Guid guid, string value)
            : this(guid, value, "", "", false)
        {
        }

        public FilterParam(Guid guid, string value, string name)
            : this(guid, value, name, "", false)
        {
        }

        public FilterParam(Guid guid, string value, string name, string description)
            : this(guid, value, name, description, false)
        {
        }

        public FilterParam(Guid guid, string value, string name, string description, bool commit)
        {
            Guid = guid;
            Value = value;
            Name = name;
            Description = description;
            Commit = commit;
        }

        public Guid Guid { get; private set; }

        public string Value { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public bool Commit { get; private set; }
    }

    /// <summary>A link from an output pin of one filter to an input pin of another, by pin index.</summary>
    public class DownStreamConnection
    {
        public DownStreamConnection(string downStreamFilterId, int sourcePin, int sinkPin)
        {
            DownStreamFilterId = downStreamFilterId;
            SourcePin = sourcePin;
            SinkPin = sinkPin;
        }

        public string DownStreamFilterId { get; private set; }

        public int SourcePin { get; private set; }

        public int SinkPin { get; private set; }
    }

    /// <summary>A filter of a graph profile: what to create, how to configure it and where it connects.</summary>
    public class FilterItem
    {
        public FilterItem(string name, Guid guid)
        {
            Name = name;
            Guid = guid;
            Id = name;
            Params = new List<FilterParam>();
            DownStreamConnectionList = new List<DownStreamConnection>();
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public Guid Guid { get; set; }

        public List<FilterParam> Params { get; private set; }

        public FilterConfigurator Configurator { get; set; }

        public List<DownStreamConnection> DownStreamConnectionList { get; private set; }

        public static int FindFilterItemIndexByID(List<FilterItem> items, string id)
        {
            return items.FindIndex(i => i.Id == id);
        }

        /// <summary>The filters that no other filter of the list connects to.</summary>
        public static List<FilterItem> GetBeginFilterItems(List<FilterItem> items)
        {
            return items.FindAll(i => !items.Exists(o => o.DownStreamConnectionList.Exists(c => c.DownStreamFilterId == i.Id)));
        }

        /// <summary>The filters that connect to no other filter of the list.</summary>
        public static List<FilterItem> GetEndFilterItems(List<FilterItem> items)
        {
            return items.FindAll(i => i.DownStreamConnectionList.Count == 0);
        }

        /// <summary>Removes an item; what connected to it connects to what it connected to.</summary>
        public static void RemoveFilterItemFromList(FilterItem item, List<FilterItem> items)
        {
            items.Remove(item);
            foreach (FilterItem other in items)
            {
                List<DownStreamConnection> list = other.DownStreamConnectionList;
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (list[i].DownStreamFilterId == item.Id)
                    {
                        DownStreamConnection old = list[i];
                        list.RemoveAt(i);
                        foreach (DownStreamConnection next in item.DownStreamConnectionList)
                        {
                            list.Insert(i, new DownStreamConnection(next.DownStreamFilterId, old.SourcePin, next.SinkPin));
                        }
                    }
                }
            }
        }
    }
}
