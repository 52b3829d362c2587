namespace SyneTra.JsonINFO
{
}
