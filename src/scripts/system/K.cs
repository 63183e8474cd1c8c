namespace GameMessage
{
    //! K 매니저 싱글톤 단축 접근
    public static class K
    {
        //! MSM = Mono Singleton Manager
        public static T MSM<T>() where T : KMonoSingletonGeneratable<T>
        {
            return KMonoSingletonGeneratable<T>.Instance;
        }
    }
}
