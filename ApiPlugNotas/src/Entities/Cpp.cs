/*
 * Fills Retencao.cpp with two decimals, aliquota and valor, which are 0 until assigned.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Cpp : BaseEntity
    {
        public decimal aliquota { get; set; }
        public decimal valor { get; set; }
    }
}
