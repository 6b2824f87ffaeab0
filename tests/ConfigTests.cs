/*
 * Loads the generated config tables from JSON text and checks that rows are found by list, by Get,
 * by indexer and by GetOrDefault, that enum and nested-bean fields parse, and what ToString
 * prints. It also checks which malformed inputs make the load throw, and with which exception.
 */
using System;
using Bright.Serialization;
using cfg.enu;
using cfg.table;
using Xunit;

public class ConfigTests : World
{
    const string Npc = "{\"id\":3,\"name\":\"Guide\",\"desc\":\"d\",\"icon\":\"i\",\"model_asset\":\"m\",\"dialog\":[1,2]}";
    const string Dialog = "{\"id\":1,\"isGeneral\":false,\"question\":\"Q?\",\"answer_yes\":[{\"popo\":4,\"answer\":\"Ok\"}],\"answer_no\":[]}";

    [Fact]
    public void TablesGiveRowsByListAndByKey()
    {
        cfg.Tables tables = Tables(npc: "[" + Npc + "]", dialog: "[" + Dialog + "]");
        // An identity translator leaves every text field as written, so the later string
        // assertions can match the JSON directly.
        tables.TranslateText((key, text) => text);

        Npc npc = tables.TbNpc.DataList[0];
        Assert.Same(npc, tables.TbNpc.Get(3));
        Assert.Same(npc, tables.TbNpc[3]);
        Assert.Null(tables.TbNpc.GetOrDefault(4));
        Assert.Equal("{ Id:3,Name:Guide,Desc:d,Icon:i,ModelAsset:m,Dialog:{1,2},}", npc.ToString());
        Dialog dialog = tables.TbDialog[1];
        // The JSON gives popo as the number 4, which the load turns into PopoType.BALLOON.
        Assert.Equal(PopoType.BALLOON, dialog.AnswerYes[0].Popo);
        Assert.Equal("Ok", dialog.AnswerYes[0].Answer);
        Assert.Empty(dialog.AnswerNo);
        Assert.Contains("AnswerYes:{{ Popo:BALLOON,Answer:Ok,}}", dialog.ToString());
    }

    [Fact]
    public void AMissingOrMistypedFieldOrARepeatedKeyFailsTheLoad()
    {
        // Dropping the icon field, giving the boolean isGeneral as a string, or giving a number
        // where an answer object belongs each throws SerializationException.
        Assert.Throws<SerializationException>(() => Tables(npc: "[" + Npc.Replace("\"icon\":\"i\",", "") + "]"));
        Assert.Throws<SerializationException>(() => Tables(dialog: "[" + Dialog.Replace("false", "\"no\"") + "]"));
        Assert.Throws<SerializationException>(() => Tables(dialog: "[" + Dialog.Replace("[{\"popo\":4,\"answer\":\"Ok\"}]", "[4]") + "]"));
        // Two rows with id 3 fail with ArgumentException rather than SerializationException.
        Assert.Throws<ArgumentException>(() => Tables(npc: "[" + Npc + "," + Npc + "]"));
    }
}
