using LitJson;

public class HTTP
{
   
}
