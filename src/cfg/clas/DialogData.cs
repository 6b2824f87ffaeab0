/*
 * Holds one answer entry of a dialog: a PopoType value and an answer string, read from a JSON
 * object or given directly. Resolve and TranslateText do nothing here.
 */
namespace cfg.clas
{

public sealed class DialogData :  Bright.Config.BeanBase 
{
    public DialogData(SimpleJSON.JSONNode _json)
    {
         // The number is cast to the enum without checking that it names a defined PopoType
         // member, so any integer is accepted.
         if(!_json["popo"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Popo = (cfg.enu.PopoType)_json["popo"].AsInt;
        if(!_json["answer"].IsString) { throw new Bright.Serialization.SerializationException(); }  Answer = (string)_json["answer"];
   
    }

    public DialogData(cfg.enu.PopoType popo, string answer )
    {
        this.Popo = popo;
        this.Answer = answer;
    }

    public static DialogData DeserializeDialogData(SimpleJSON.JSONNode _json)
    {
        return new cfg.clas.DialogData(_json);
    }

    public cfg.enu.PopoType Popo { get; private set; }
    public string Answer { get; private set; }
    public const int __ID__ = -1020109147;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "Popo:" + Popo + ","
        + "Answer:" + Answer + ","
        + "}";
    }
}

}
