using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using cspb;
using ProtoBuf;
using Xunit;

public class GameServerProtocolTests
{
    [Fact]
    public async Task RegisterAndPetListAreAnswered()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer server = new GameServer();
        server.Start(port);
        try
        {
            CSPkgList req = new CSPkgList { c_account = "client", s_account = "", seq = 7 };
            req.pkgs.Add(new CSPkg { head = new CSHead { cmd = (int)Command.kRegistPlayerReq }, body = new CSBody { regist_player_req = new CSRegistPlayerReq() } });
            req.pkgs.Add(new CSPkg { head = new CSHead { cmd = (int)Command.kPetListReq }, body = new CSBody { pet_list_req = new CSPetListReq() } });
            MemoryStream ms = new MemoryStream();
            Serializer.Serialize(ms, req);
            using (HttpClient http = new HttpClient())
            {
                HttpResponseMessage answer = await http.PostAsync("http://127.0.0.1:" + port + "/", new ByteArrayContent(ms.ToArray()));
                CSPkgList res = Serializer.Deserialize<CSPkgList>(await answer.Content.ReadAsStreamAsync());
                Assert.Equal(7, res.seq);
                Assert.False(string.IsNullOrEmpty(res.s_account));
                Assert.NotEqual(0, res.uid);
                CSPkg registered = res.pkgs.Find(p => p.head.cmd == (int)Command.kRegistPlayerRes);
                Assert.Equal(0, registered.body.regist_player_res.ret);
                Assert.NotNull(res.pkgs.Find(p => p.head.cmd == (int)Command.kPetNtf).body.pet_ntf);
                Assert.NotNull(res.pkgs.Find(p => p.head.cmd == (int)Command.kPetListRes).body.pet_list_res);
            }
        }
        finally
        {
            server.Stop();
        }
    }
}
