namespace HS_C_Packet
{
}
