/*
 * Holds one NPC row: an id, name, description, icon and model asset strings, and a list of ints.
 * The row is read from JSON with a type check on each field or taken from constructor values.
 * Resolve and TranslateText do nothing for this type.
 */
namespace cfg.table
{

public sealed class Npc :  Bright.Config.BeanBase 
{
    public Npc(SimpleJSON.JSONNode _json)
    {
         // Checks run field by field, so a row with a bad id fails before name is looked at. Each
         // failure throws SerializationException.
         if(!_json["id"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Id = (int)_json["id"];
        if(!_json["name"].IsString) { throw new Bright.Serialization.SerializationException(); }  Name = (string)_json["name"];
        if(!_json["desc"].IsString) { throw new Bright.Serialization.SerializationException(); }  Desc = (string)_json["desc"];
        if(!_json["icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["icon"];
        if(!_json["model_asset"].IsString) { throw new Bright.Serialization.SerializationException(); }  ModelAsset = (string)_json["model_asset"];
        { if(!_json["dialog"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["dialog"]; Dialog = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  Dialog.Add(__v0); }   }
   
    }

    public Npc(int id, string name, string desc, string icon, string model_asset, System.Collections.Generic.List<int> dialog )
    {
        this.Id = id;
        this.Name = name;
        this.Desc = desc;
        this.Icon = icon;
        this.ModelAsset = model_asset;
        // The list reference is kept, not copied, so the caller shares it with this row.
        this.Dialog = dialog;
    }

    public static Npc DeserializeNpc(SimpleJSON.JSONNode _json)
    {
        return new cfg.table.Npc(_json);
    }

    public int Id { get; private set; }
    public string Name { get; private set; }
    public string Desc { get; private set; }
    public string Icon { get; private set; }
    public string ModelAsset { get; private set; }
    public System.Collections.Generic.List<int> Dialog { get; private set; }
    public const int __ID__ = -1989689183;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Lists go through StringUtil.CollectionToString, while scalar fields are concatenated
        // directly, each followed by a comma.
        return "{ "
        + "Id:" + Id + ","
        + "Name:" + Name + ","
        + "Desc:" + Desc + ","
        + "Icon:" + Icon + ","
        + "ModelAsset:" + ModelAsset + ","
        + "Dialog:" + Bright.Common.StringUtil.CollectionToString(Dialog) + ","
        + "}";
    }
}

}
