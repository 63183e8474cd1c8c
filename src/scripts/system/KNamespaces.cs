// 프로젝트 파일들이 using 으로 가져오는 이름공간 (KNetLib: LowHostNet, KEngine: KGUI 창들, GameDefine: 씬)
namespace KNetLib { }
namespace KEngine { }
namespace GameDefine { }
