/*
 * Holds one global settings row with an int field and two strings, built from a JSON object or
 * from values. Each JSON field is type-checked before use. Resolve and TranslateText are empty, so
 * resolving or translating a row leaves it unchanged.
 */
namespace cfg.table
{

public sealed class GlobalStatic :  Bright.Config.BeanBase 
{
    public GlobalStatic(SimpleJSON.JSONNode _json)
    {
         // JSON keys keep their underscores while the properties drop them, e.g. TEST_FIELD_NAME
         // feeds TESTFIELDNAME. TbGlobalStatic uses this int as the row key.
         if(!_json["TEST_FIELD_NAME"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TESTFIELDNAME = (int)_json["TEST_FIELD_NAME"];
        if(!_json["ABOUT_DESC"].IsString) { throw new Bright.Serialization.SerializationException(); }  ABOUTDESC = (string)_json["ABOUT_DESC"];
        if(!_json["ABOUT_VERSIONLOG"].IsString) { throw new Bright.Serialization.SerializationException(); }  ABOUTVERSIONLOG = (string)_json["ABOUT_VERSIONLOG"];
   
    }

    public GlobalStatic(int TEST_FIELD_NAME, string ABOUT_DESC, string ABOUT_VERSIONLOG )
    {
        this.TESTFIELDNAME = TEST_FIELD_NAME;
        this.ABOUTDESC = ABOUT_DESC;
        this.ABOUTVERSIONLOG = ABOUT_VERSIONLOG;
    }

    public static GlobalStatic DeserializeGlobalStatic(SimpleJSON.JSONNode _json)
    {
        return new cfg.table.GlobalStatic(_json);
    }

    /// <summary>
    /// 测试字段
    /// </summary>
    public int TESTFIELDNAME { get; private set; }
    /// <summary>
    /// 关于游戏简介
    /// </summary>
    public string ABOUTDESC { get; private set; }
    /// <summary>
    /// 关于游戏版本记录
    /// </summary>
    public string ABOUTVERSIONLOG { get; private set; }
    public const int __ID__ = -1084515791;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Example: values 1, "a", "b" format as "{
        // TESTFIELDNAME:1,ABOUTDESC:a,ABOUTVERSIONLOG:b,}", keeping the trailing comma.
        return "{ "
        + "TESTFIELDNAME:" + TESTFIELDNAME + ","
        + "ABOUTDESC:" + ABOUTDESC + ","
        + "ABOUTVERSIONLOG:" + ABOUTVERSIONLOG + ","
        + "}";
    }
}

}
