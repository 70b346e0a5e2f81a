// Stand-in for the MasterAudio audio plug-in: the game's scripts import its namespace and use nothing of it.
namespace DarkTonic.MasterAudio
{
	public class MasterAudioPlaceholder { }
}
