using System;

//! KTask 작업이 끝났을 때 실행할 콜백을 담는다. (예: 광고 시청 후 보상 요청)
public class KTask
{
    public Action DoCallback;
}
