// OptionsForm names this namespace; nothing in it is needed yet.
namespace TeamEXPRO.DiffMerge
{
}
