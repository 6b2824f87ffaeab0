/*
 * Loads every child of a JSON node as a Dialog row and keeps each row in two places: a list in
 * source order and a map keyed by Id. Resolve and TranslateText visit the list in that order.
 */
namespace cfg.table
{

public sealed class TbDialog
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.table.Dialog> _dataMap;
    private readonly System.Collections.Generic.List<cfg.table.Dialog> _dataList;
    
    public TbDialog(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.table.Dialog>();
        _dataList = new System.Collections.Generic.List<cfg.table.Dialog>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.table.Dialog.DeserializeDialog(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated Id, so duplicate ids make the whole table fail
            // to load.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.table.Dialog> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.table.Dialog> DataList => _dataList;

    /// <summary>
    /// Returns null for an unknown key, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public cfg.table.Dialog GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public cfg.table.Dialog Get(int key) => _dataMap[key];
    public cfg.table.Dialog this[int key] => _dataMap[key];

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
