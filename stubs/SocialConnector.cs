// Stand-in for the share plugin, which hands text, a link and an image to a phone's share sheet
// (there is no share sheet here): it prints what would be shared and whether the image exists.
public static class SocialConnector
{
    public static void Share(string text, string url, string textureUrl) =>
        System.Console.WriteLine("[share] " + text + " | " + url + " | " + textureUrl + (System.IO.File.Exists(textureUrl) ? " (image exists)" : " (no image)"));
}
