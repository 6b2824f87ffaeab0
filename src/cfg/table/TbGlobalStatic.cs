/*
 * Loads each child of a JSON node as a GlobalStatic row, storing rows in a list in source order
 * and in a map keyed by TESTFIELDNAME. Resolve and TranslateText forward to every row in list
 * order.
 */
namespace cfg.table
{

public sealed class TbGlobalStatic
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.table.GlobalStatic> _dataMap;
    private readonly System.Collections.Generic.List<cfg.table.GlobalStatic> _dataList;
    
    public TbGlobalStatic(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.table.GlobalStatic>();
        _dataList = new System.Collections.Generic.List<cfg.table.GlobalStatic>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.table.GlobalStatic.DeserializeGlobalStatic(_row);
            _dataList.Add(_v);
            // The key is TESTFIELDNAME, so two rows sharing that value make Add throw
            // ArgumentException and the constructor fails.
            _dataMap.Add(_v.TESTFIELDNAME, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.table.GlobalStatic> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.table.GlobalStatic> DataList => _dataList;

    /// <summary>
    /// Looks up a row by its TESTFIELDNAME value. A missing key gives null here but
    /// KeyNotFoundException from Get or the indexer.
    /// </summary>
    public cfg.table.GlobalStatic GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.table.GlobalStatic Get(int key) => _dataMap[key];
    public cfg.table.GlobalStatic this[int key] => _dataMap[key];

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
