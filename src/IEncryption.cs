//加密解密接口
public interface IEncryption
{
    //加密算法(String plainText 待加密的文本   String password 加密密码)
    string Encrypt(string plainText, string password);
    //解密算法(String cipherText 待解密的文本 String password 解密密码)
    bool TryDecrypt(string cipherText, string password, out string plainText);
}
