/*
 * Builds three config tables from JSON supplied by the loader, registers each one under a name in
 * a shared dictionary, then resolves them. Translation is forwarded to each table in turn.
 */
namespace cfg
{
   
public sealed class Tables
{
    public cfg.table.TbGlobalStatic TbGlobalStatic {get;}
    public cfg.table.TbNpc TbNpc {get;}
    public cfg.table.TbDialog TbDialog {get;}
    
    public Tables(System.Func<string, SimpleJSON.JSONNode> loader)
    {
        // Registry passed to every Resolve call; its keys are the names given to Add, not the
        // loader file names.
        var tables = new System.Collections.Generic.Dictionary<string, object>();
        TbGlobalStatic = new cfg.table.TbGlobalStatic(loader("table_tbglobalstatic"));tables.Add("table.TbGlobalStatic", TbGlobalStatic);
        TbNpc = new cfg.table.TbNpc(loader("table_tbnpc"));tables.Add("table.TbNpc", TbNpc);
        TbDialog = new cfg.table.TbDialog(loader("table_tbdialog"));tables.Add("table.TbDialog", TbDialog);
        TbGlobalStatic.Resolve(tables);
        TbNpc.Resolve(tables);
        TbDialog.Resolve(tables);
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        TbGlobalStatic.TranslateText(translator);
        TbNpc.TranslateText(translator);
        TbDialog.TranslateText(translator);
    }
}
}
