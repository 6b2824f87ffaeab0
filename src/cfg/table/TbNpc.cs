/*
 * Parses every child of a JSON node into an Npc row, keeping rows in a list in source order and in
 * a map by Id. Resolve and TranslateText are forwarded to each row in list order.
 */
namespace cfg.table
{

public sealed class TbNpc
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.table.Npc> _dataMap;
    private readonly System.Collections.Generic.List<cfg.table.Npc> _dataList;
    
    public TbNpc(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.table.Npc>();
        _dataList = new System.Collections.Generic.List<cfg.table.Npc>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.table.Npc.DeserializeNpc(_row);
            _dataList.Add(_v);
            // A repeated Id makes Add throw ArgumentException after the row was already appended
            // to the list, and the constructor fails.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.table.Npc> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.table.Npc> DataList => _dataList;

    /// <summary>
    /// Returns null on a miss, whereas Get and the indexer throw instead.
    /// </summary>
    public cfg.table.Npc GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.table.Npc Get(int key) => _dataMap[key];
    public cfg.table.Npc this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

}
