//! KStringTable 화면에 쓰는 공용 문자열
public static class KStringTable
{
    public const string system_popup_title = "알  림";
}
