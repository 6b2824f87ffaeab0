/*
 * Describes one dialog row: an int id, a general flag, a question, and two lists of DialogData
 * answers parsed from JSON arrays. Each field is type-checked before it is read. Resolve and
 * TranslateText walk both answer lists and pass the call to every non-null entry.
 */
namespace cfg.table
{

public sealed class Dialog :  Bright.Config.BeanBase 
{
    public Dialog(SimpleJSON.JSONNode _json)
    {
         // Fields are read in order, and the first one that fails its type check throws
         // SerializationException, leaving the object unfinished.
         if(!_json["id"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Id = (int)_json["id"];
        if(!_json["isGeneral"].IsBoolean) { throw new Bright.Serialization.SerializationException(); }  IsGeneral = (bool)_json["isGeneral"];
        if(!_json["question"].IsString) { throw new Bright.Serialization.SerializationException(); }  Question = (string)_json["question"];
        { if(!_json["answer_yes"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["answer_yes"]; AnswerYes = new System.Collections.Generic.List<cfg.clas.DialogData>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { cfg.clas.DialogData __v0;  if(!__e0.IsObject) { throw new Bright.Serialization.SerializationException(); }  __v0 = cfg.clas.DialogData.DeserializeDialogData(__e0);  AnswerYes.Add(__v0); }   }
        { if(!_json["answer_no"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["answer_no"]; AnswerNo = new System.Collections.Generic.List<cfg.clas.DialogData>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { cfg.clas.DialogData __v0;  if(!__e0.IsObject) { throw new Bright.Serialization.SerializationException(); }  __v0 = cfg.clas.DialogData.DeserializeDialogData(__e0);  AnswerNo.Add(__v0); }   }
   
    }

    /// <summary>
    /// Stores the lists as given, so later changes by the caller show through. A null list here
    /// makes Resolve and TranslateText throw, since foreach over null does.
    /// </summary>
    public Dialog(int id, bool isGeneral, string question, System.Collections.Generic.List<cfg.clas.DialogData> answer_yes, System.Collections.Generic.List<cfg.clas.DialogData> answer_no )
    {
        this.Id = id;
        this.IsGeneral = isGeneral;
        this.Question = question;
        this.AnswerYes = answer_yes;
        this.AnswerNo = answer_no;
    }

    public static Dialog DeserializeDialog(SimpleJSON.JSONNode _json)
    {
        return new cfg.table.Dialog(_json);
    }

    public int Id { get; private set; }
    public bool IsGeneral { get; private set; }
    public string Question { get; private set; }
    public System.Collections.Generic.List<cfg.clas.DialogData> AnswerYes { get; private set; }
    public System.Collections.Generic.List<cfg.clas.DialogData> AnswerNo { get; private set; }
    public const int __ID__ = -279507064;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        // The null-conditional call skips null entries, which only the value constructor can
        // introduce.
        foreach(var _e in AnswerYes) { _e?.Resolve(_tables); }
        foreach(var _e in AnswerNo) { _e?.Resolve(_tables); }
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var _e in AnswerYes) { _e?.TranslateText(translator); }
        foreach(var _e in AnswerNo) { _e?.TranslateText(translator); }
    }

    public override string ToString()
    {
        return "{ "
        + "Id:" + Id + ","
        + "IsGeneral:" + IsGeneral + ","
        + "Question:" + Question + ","
        + "AnswerYes:" + Bright.Common.StringUtil.CollectionToString(AnswerYes) + ","
        + "AnswerNo:" + Bright.Common.StringUtil.CollectionToString(AnswerNo) + ","
        + "}";
    }
}

}
