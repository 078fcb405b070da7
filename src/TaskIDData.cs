// A record of the editor data that GameEditorData reads into CfgCollectorManager; nothing reads its fields and no file ships.
public class TaskIDData
{
}
