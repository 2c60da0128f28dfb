// Stand-in for the SimpleJSON plug-in: SettingsData names its namespace and uses nothing of it.
namespace SimpleJSON
{
}
